/*
 * Holds everything one report-generation job needs, as required init-only properties with no logic
 * of their own: the logger, server settings and data provider, a callback that yields the user's
 * report directory, and the job's template, record ids, user, file extension, location and
 * optional Guid. Since every property is required, a caller must set each one in the object
 * initializer.
 */
using System;
using Microsoft.Extensions.Logging;
using GalviDex.Base;
using LanriNor.Mobile.Service.Ipc.Server.Settings;

namespace LanriNor.Mobile.Service.Ipc.Server.Services
{
    public sealed class GenerateReportTask
    {
        public required ILogger Logger { get; init; }
        
        public required ServerMainSettings    ServerMainSettings  { get; init; }
        
        public required WTDataProvider        WTDataProvider      { get; init; }
        
        /// <summary>
        /// Called when the directory is needed rather than stored as a fixed string.
        /// </summary>
        public required Func<string> GetUserReportDirFromWTDb { get; init; }
        
        public required int                   SiteNr              { get; init; }
        
        public required string                ReportTemplate      { get; init; }
        
        public required long[] Ids { get; init; }
        
        public required int                   UserId              { get; init; }
        
        public required string                UserName            { get; init; }
        
        public required string                FileExtension       { get; init; }
        
        public required string                Location            { get; init; }
        
        /// <summary>
        /// Nullable yet required, so callers must assign it explicitly even when passing null.
        /// </summary>
        public required Guid?                 Guid                { get; init; }
    }
}
