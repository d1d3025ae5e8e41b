/*
 * Defines the environment service contract reached over IPC and the request types it takes. Most
 * calls return a Result whose error side is a string, while GetTranslations returns a plain
 * dictionary. Ping and UpdateUserReportsDir are the only members not marked obsolete.
 */
using System;
using System.Collections.Generic;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Ipc.Interfaces
{
    public class GetLangRequest
    {
        public string LangCode { get; set; }
    }

    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public interface ILanriNorEnvService
    {
        Result<Nothing, string> Ping();
        [Obsolete("Belongs to Old F#")]
        Result<Nothing, string> RelinkDb();
        [Obsolete("Belongs to Old F#")]
        Result<Nothing, string> RegisterWTComp();
        [Obsolete("Belongs to Old F#")]
        Result<Nothing, string> UnRegisterWTComp();
        [Obsolete("Belongs to Old F#")]
        Dictionary<string, string> GetTranslations(GetLangRequest request);
        [Obsolete("Belongs to Old F#")]
        Result<string, string> DefaultDashboardsDir();
        [Obsolete("Belongs to Old F#")]
        Result<Nothing, string> Login(LoginRequest request);
        Result<Nothing, string> UpdateUserReportsDir(UserFolders userFolders);
    }
}
