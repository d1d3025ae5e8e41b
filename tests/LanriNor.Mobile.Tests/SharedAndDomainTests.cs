/*
 * Independent tests pin down shared helpers and domain types: a passphrase-based AES round trip,
 * value comparison of id types, dashboard right flags and the older graded permission model. They
 * also cover the Result type, job-step tables, sound checks, the per-user password hash and
 * embedded translations. No state is shared between tests; each builds its own values.
 */
using System.Security.Cryptography;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Sounds;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Localizations;
using LanriNor.Mobile.Shared.Domain.Models;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;
using LanriNor.Mobile.Shared.Infrastructure;
using Xunit;

namespace LanriNor.Mobile.Tests;

#pragma warning disable CS0618 // the old permission model is obsolete but still serves the V1 endpoints
public class SharedAndDomainTests
{
    [Fact]
    public void AesDecrypt_RestoresWhatWasEncryptedWithTheSamePassphraseOnly()
    {
        // The passphrase must give back the plaintext, and the cipher text must differ from it.
        var cipher = AesCryptography.AesEncrypt("<db-password-key>", "s3cret");

        Assert.NotEqual("s3cret", cipher);
        Assert.Equal("s3cret", AesCryptography.AesDecrypt("<db-password-key>", cipher));
        // ThrowsAny accepts CryptographicException or any subclass, so any crypto failure on a
        // wrong passphrase passes.
        Assert.ThrowsAny<CryptographicException>(() => AesCryptography.AesDecrypt("<other>", cipher));
    }

    [Fact]
    public void Tid_And_CostCenterNr_CompareByValue_WithNullLowest()
    {
        Tid? none = null;
        Assert.True((Tid)5 == new Tid(5));
        // A null Tid must order below any value in both operand orders.
        Assert.True(none < (Tid)1);
        Assert.False((Tid)1 < none);
        Assert.True((CostCenterNr)2 > (CostCenterNr)1);
        // CostCenterNr converts both ways with int, and the value survives the round trip.
        Assert.Equal(7, (int)(CostCenterNr)7);
    }

    [Fact]
    public void DashboardRights_AdminHoldsEveryRight_ReadIsView_AndStaysWithinStoredBits()
    {
        // HasRight with a combined mask holds only when every flag in it is set.
        Assert.True(DashboardRights.Admin.HasRight(DashboardRights.UpdateVisibility | DashboardRights.Delete));
        // View must include Read, while Read alone must not include Update.
        Assert.True(DashboardRights.View.HasRight(DashboardRights.Read));
        Assert.False(DashboardRights.Read.HasRight(DashboardRights.Update));
        // Masking with ~31 must leave 0, so Admin uses only the low five bits and fits values up
        // to 31.
        Assert.Equal(0, (int)DashboardRights.Admin & ~31);
        // Removing View, Create, Delete and UpdateVisibility from Admin must leave exactly Update,
        // so Admin is these five rights and nothing more.
        Assert.Equal(DashboardRights.Update, DashboardRights.Admin.RemoveRight(DashboardRights.View | DashboardRights.Create | DashboardRights.Delete | DashboardRights.UpdateVisibility));
    }

    [Fact]
    public void Result_IsOkOnlyWithoutError()
    {
        // OfNothing counts as success, like OfOk with a value.
        Assert.True(Result<Nothing, string>.OfNothing().IsOk());
        Assert.True(Result<int, string>.OfOk(3).IsOk());
        var error = Result<int, string>.OfError("failed");
        Assert.False(error.IsOk());
        Assert.Equal("failed", error.Error);
    }

    [Fact]
    public void JobSteps_MoveOneStepForwardOnly_AndEveryStepHasAWriteRight()
    {
        // For Easy, step 10 leads only to 50, and the last step 80 gives -1 because it has no next
        // step.
        Assert.Equal(50, JobSteps.GetNextSteps((short)JtNrTypes.Easy, 10));
        Assert.Equal(-1, JobSteps.GetNextSteps((short)JtNrTypes.Easy, 80));
        Assert.False(JobSteps.IsLegal((short)JtNrTypes.Full, 10, 30));
        foreach (var step in JobSteps.Steps.Values.SelectMany(x => x))
        {
            // Each step needs a matching write right: "D2" pads the step, so 10 becomes
            // "PCS_JC10_W" and 5 becomes "PCS_JC05_W".
            Assert.True(Enum.TryParse<WtRight>($"PCS_JC{step:D2}_W", out _));
        }
    }

    [Fact]
    public void SoundConsts_AcceptOnlyNotificationKindsAndAudio()
    {
        // Id 4 must be accepted and 5 rejected, so the known ids stop below 5.
        Assert.True(SoundConsts.IsKnownSoundFileId(4));
        Assert.False(SoundConsts.IsKnownSoundFileId(5));
        Assert.True(SoundConsts.IsAllowedAudioContentType("audio/mp3"));
        Assert.False(SoundConsts.IsAllowedAudioContentType("text/html"));
    }

    [Fact]
    public void OldPermissions_AreGraded_AndTargetsMatchByKindAndId()
    {
        // Rights are graded: Update implies Read but not Delete.
        var permission = new Permission { RoleId = 1, Right = (int)Right.Update, Target = new Category(3) };

        Assert.True(permission.HasRight(Right.Read));
        Assert.False(permission.HasRight(Right.Delete));
        // Targets must match by kind and id together, so a Category and a Dashboard with id 3
        // differ.
        Assert.True(permission.Target.Equals(new Category(3)));
        Assert.False(permission.Target.Equals(new Dashboard(3)));
        Assert.Equal(0, (int)ModifyPermission.Instance.GetValue());
    }

    [Fact]
    public void PasswordHash_FitsPHash_AndChecksOnlyTheSamePasswordForTheSameUser()
    {
        var user = new AppUser { AppUserId = 1, Name = "Admin" };
        user.Phash = user.CreatePasswordHash("pw");

        // The hash length must be exactly 32 to fit the stored PHash.
        Assert.Equal(32, user.Phash.Length);
        Assert.True(user.IsPasswordValid("pw"));
        Assert.False(user.IsPasswordValid("PW"));
        // The same password for user 2 must give a different hash than for user 1.
        Assert.NotEqual(user.Phash, new AppUser { AppUserId = 2 }.CreatePasswordHash("pw"));
    }

    [Fact]
    public void Translations_AreReadFromTheEmbeddedResource()
    {
        // The resource value for this key must be the dotted text "Dashboard.Tool.Components".
        Assert.Equal("Dashboard.Tool.Components", Translations.Dashboard_Tool_Components);
    }
}
