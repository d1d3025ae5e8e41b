/*
 * Runs the grid filter and grid extension settings validators on one valid and one invalid entry
 * each; every problem of an entry appears in the one failure message.
 */
using LanriNor.Mobile.Service.Application.Settings.Validation;
using LanriNor.Mobile.Service.Domain.Settings;
using Xunit;

namespace LanriNor.Mobile.Service.Tests;

public class GridSettingsValidationTests
{
    [Fact]
    public void Filter_entries_need_grid_id_positive_context_and_column_names()
    {
        var validation = new GridFilterSettingsValidation();
        var good = new GridFilterEntry { GridId = "tools", Context = 3, Mappings = [new() { DxColumnName = "Nr", RadzenColumnUniqueId = "nr" }] };

        // The first argument is the options name, passed as null.
        Assert.True(validation.Validate(null, new GridFilterSettings { Entries = [good] }).Succeeded);
        // An entry with no GridId, Context 0 and a mapping without names gives three failures at
        // once.
        var failed = validation.Validate(null, new GridFilterSettings { Entries = [new GridFilterEntry { Context = 0, Mappings = [new()] }] });
        Assert.True(failed.Failed);
        Assert.Contains("empty GridId", failed.FailureMessage);
        Assert.Contains("Context must be a positive integer", failed.FailureMessage);
        Assert.Contains("empty DxColumnName", failed.FailureMessage);
    }

    [Fact]
    public void Extension_entries_need_table_key_and_column_titles()
    {
        var validation = new GridExtensionSettingsValidation();
        // A valid entry needs a grid, a table, a foreign key, and for each column a name with a
        // default title.
        var good = new GridExtensionEntry
        {
            GridId = "jobs", TableName = "JobInfo", ForeignKeyColumn = "JobId",
            Columns = [new() { ColumnName = "Note", Title = new() { Default = "Note" } }]
        };

        Assert.True(validation.Validate(null, new GridExtensionSettings { Entries = [good] }).Succeeded);
        // A missing TableName, a missing ForeignKeyColumn and a column without a title give three
        // messages in one result.
        var failed = validation.Validate(null, new GridExtensionSettings
        {
            Entries = [new GridExtensionEntry { GridId = "jobs", Columns = [new() { ColumnName = "Note" }] }]
        });
        Assert.True(failed.Failed);
        Assert.Contains("TableName is required", failed.FailureMessage);
        Assert.Contains("ForeignKeyColumn is required", failed.FailureMessage);
        Assert.Contains("title Default is required", failed.FailureMessage);
    }
}
