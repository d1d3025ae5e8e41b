/*
 * Renders a button that opens a three-column picker: level-1 groups, level-2 groups and classes,
 * each loaded through IToolsApi and filtered by the pick in the column to its left. Opening runs
 * SelectClassStep1Async, picking a level-1 group runs SelectClassStep2Async, and picking a level-2
 * group runs SelectClassStep3Async. Picking a class stores its number and name, closes the dialog
 * and raises OnClassSelected. The steps share state in fields: the loaded lists, the chosen
 * parents _classL1 and _classL2, and the _classButtonSelected highlight map. A second dialog
 * creates, renames or deletes entries at any level, then reruns the step that reloads the affected
 * column, and a parent can preselect a class by number through SetClass.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;

using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Client.UI.Pages;
using LanriNor.Mobile.Client.Domain.Localization;
using Entities = LanriNor.Mobile.Shared.Domain.Entities;

using Action = System.Action;
namespace LanriNor.Mobile.Client.UI.Components
{
    public class SelectClass : WtComponentBase
    {
        /// <summary>
        /// Source of all three levels and of their create, update and delete calls.
        /// </summary>
        [Inject]
        private IToolsApi ToolsApi { get; set; } = default!;

        /// <summary>
        /// Raised with the chosen class number, or with 0 when the selection is cleared.
        /// </summary>
        [Parameter]
        public EventCallback<int> OnClassSelected { get; set; }


        /// <summary>
        /// Lets a parent show an existing selection without opening the picker: for a positive
        /// number it stores the number, fetches every class and copies the matching class's name
        /// into the selected name and the button title. Zero or a negative number does nothing, and
        /// OnClassSelected is not raised here.
        /// </summary>
        public async Task SetClass(int classNr)
        {
            if (classNr > 0)
            {
                _classSelectedNr = classNr;
                // Set classselected by classnr
                var classResult = await ToolsApi.GetClassGroups3sAsync(cancellationToken: CancellationToken);
                // The loading indicator is switched off straight after the call, whether it
                // succeeded or not.
                LoadingState.SetLoadingState(false);
                if (classResult.IsError)
                {
                    LogError($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetClassGroups3sAsync)}: {classResult.FirstError.Description}");
                    // On failure the number stays stored, but the title and name keep their
                    // earlier values.
                    return;
                }
                _classes = classResult.Value.Value.ToList();
                // If no class has the number, name and title are left as they were; if several
                // match, the last one in the list wins.
                foreach (var cs in _classes)
                {
                    if (classNr == cs.Nr)
                    {
                        _classSelectedName = cs.Name;
                        _classSelectButtonTitle = cs.Name;
                    }
                }

            }
        }

        /// <summary>
        /// Initial button title; after a cleared selection the localized default is used instead.
        /// </summary>
        private string _classSelectButtonTitle = "Tool class";
        List<ClassGroups1> _classGroups1 = [];
        List<ClassGroups2> _classGroups2 = [];
        /// <summary>
        /// Numbers of level-1 groups seen to have at least one level-2 child; RenderClassColumns
        /// hides their delete button.
        /// </summary>
        List<int> _l2Classes = [];
        /// <summary>
        /// Numbers of level-2 groups seen to have at least one class; RenderClassColumns hides
        /// their delete button.
        /// </summary>
        List<int> _l3Classes = [];
        /// <summary>
        /// Level-3 classes, shown in the third column once a level-2 group is picked.
        /// </summary>
        List<Entities.Data.Class> _classes = [];
        /// <summary>
        /// These two styles show or hide the clear button depending on whether a class is selected.
        /// </summary>
        const string _hiddenStyle = "display: none;";
        const string _clearClassSelectionBtnStyle = "display: visible; margin-left: -10px;";
        /// <summary>
        /// SVG path markup passed to MudBlazor as the Icon parameter of the buttons.
        /// </summary>
        const string _menuIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 18h18v-2H3v2zm0-5h18v-2H3v2zm0-7v2h18V6H3z\"/>";
        const string _closeIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
        const string _deleteIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>";
        const string _editIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>";
        const string _addIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private string _classSelectedName = string.Empty;
        /// <summary>
        /// Parents picked in the first and second columns; they filter the next column and become
        /// the parent number of entries created in HandleSaveClass.
        /// </summary>
        int _classL1 = default;
        int _classL2 = default;
        /// <summary>
        /// Zero means no class is selected.
        /// </summary>
        int _classSelectedNr = default;
        /// <summary>
        /// While false, BuildRenderTree emits no picker dialog at all.
        /// </summary>
        bool _classSelectionVisible = false;
        /// <summary>
        /// Highlight state per select button, keyed by level and number, for example "l2-7" for
        /// level-2 group 7; a missing key counts as not selected.
        /// </summary>
        private Dictionary<string, bool> _classButtonSelected = [];
        bool _showClassEditModal = false;
        /// <summary>
        /// Level, 1 to 3, and number of the entry in the edit dialog; number 0 makes
        /// HandleSaveClass create a new entry.
        /// </summary>
        int _editedClassLevel;
        int _editedClassNr;
        string _editedClassName = string.Empty;
        string _editedClassComment = string.Empty;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree; null until the picker dialog has
        /// rendered once.
        /// </summary>
        MudDialog? _dialog;

        // CLEAR ////////////////////////////////
        private async Task ClearClassSelection()
        {
            // Back to the localized default title, since no class is chosen.
            _classSelectButtonTitle = Localize[Translations.Components_ClassSelect_ButtonTitle];
            _dialog?.CloseAsync();
            _classSelectionVisible = false;
            _classSelectedNr = 0;
            _classSelectedName = "";
            _classButtonSelected.Clear();
            // Parents receive 0 as the sign that the selection was removed.
            await OnClassSelected.InvokeAsync(_classSelectedNr);
        }

        // CLOSE ////////////////////////////////
        private void HandleClassClose()
        {
            // Fires when the dialog closes without a choice: Cancel, the close button or Escape.
            // It clears the loaded lists, but the selected class and the button title are left
            // alone.
            _dialog?.CloseAsync();
            _classSelectionVisible = false;

            // Emptying the lists means the next opening starts again from step 1 with the first
            // column only.
            _classGroups1.Clear();
            _classGroups2.Clear();
            _classes.Clear();
        }

        // SELECT ////////////////////////////////


        private async Task HandleClassSelectAsync()
        {
            _dialog?.CloseAsync();
            _classSelectionVisible = false;
            _classGroups1.Clear();
            _classGroups2.Clear();
            _classes.Clear();
            // The button now shows the chosen name, and the number stored by SelectClassFinal is
            // passed to the parent.
            _classSelectButtonTitle = _classSelectedName;
            await OnClassSelected.InvokeAsync(_classSelectedNr);

        }


        // SELECT CLASS ///////////////////////////////////////////////////////////////////////////////////////////////

        private async Task SelectClassStep1Async()
        {
            _classSelectionVisible = true;
            // Emptying the second and third columns makes a fresh opening show only level-1
            // groups.
            _classGroups2.Clear();
            _classes.Clear();
            LoadingState.SetLoadingState(show: true);
            // Yields once so the dialog and the loading indicator can render before the remote
            // calls.
            await Task.Delay(1);
            // Level-2 groups are fetched here only to learn which level-1 groups have children; on
            // failure the error is logged and the list stays empty, so no group counts as having
            // children.
            var class2Result = await ToolsApi.GetClassGroups2sAsync(cancellationToken: CancellationToken);
            if (class2Result.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetClassGroups2sAsync)}: {class2Result.FirstError.Description}");
            }
            else
            {
                _classGroups2 = class2Result.Value.Value.ToList();
            }

            var class1Result = await ToolsApi.GetClassGroups1sAsync(cancellationToken: CancellationToken);
            LoadingState.SetLoadingState(show: false);
            if (class1Result.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetClassGroups1sAsync)}: {class1Result.FirstError.Description}");
            }
            else
            {
                _classGroups1 = class1Result.Value.Value.ToList();
                // Example: level-1 groups 1 and 2 and one level-2 group with ClassGroup1Nr 1 give
                // _l2Classes = [1], so only group 2 gets a delete button. Every level-1 button is
                // also reset to unselected.
                foreach (var nr in _classGroups1.Select(x => x.Nr))
                {
                    _classButtonSelected[$"l1-{nr}"] = false;
                    foreach (var cs in _classGroups2)
                    {
                        if (nr == cs.ClassGroup1Nr && !_l2Classes.Contains(nr))
                        {
                            _l2Classes.Add(nr);
                        }
                    }
                }
            }
            // The second column stays blank until a level-1 group is picked.
            _classGroups2.Clear();
            StateHasChanged();
        }

        private async Task SelectClassStep2Async(ClassGroups1 cg1)
        {
            // The second column shows only children of this group, and new level-2 entries are
            // attached to it.
            _classL1 = cg1.Nr;
            // Other level-1 keys are not reset here; step 1 is where they all become false.
            _classButtonSelected[$"l1-{cg1.Nr}"] = true;
            _classSelectionVisible = true;
            _classes.Clear();
            LoadingState.SetLoadingState(true);
            await Task.Delay(1);

            // Classes are loaded only to fill _l3Classes and are emptied again before rendering;
            // on failure no level-2 group counts as having classes.
            var class3Result = await ToolsApi.GetClassGroups3sAsync(cancellationToken: CancellationToken);
            if (class3Result.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {class3Result.FirstError.Description}");
            }
            else
            {
                _classes = class3Result.Value.Value.ToList();
            }

            var class2Result = await ToolsApi.GetClassGroups2sAsync(cancellationToken: CancellationToken);
            LoadingState.SetLoadingState(show: false);
            if (class2Result.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {class2Result.FirstError.Description}");
            }
            else
            {
                _classGroups2 = class2Result.Value.Value.ToList();
                // Each level-2 group is marked unselected and recorded in _l3Classes if some class
                // points to it through ClassGroup2Nr.
                foreach (int nr in _classGroups2.Select(x => x.Nr))
                {
                    _classButtonSelected[$"l2-{nr}"] = false;
                    foreach (var cs in _classes)
                    {
                        if (nr == cs.ClassGroup2Nr && !_l3Classes.Contains(nr))
                        {
                            _l3Classes.Add(nr);
                        }
                    }
                }
            }
            // The third column stays blank until a level-2 group is picked.
            _classes.Clear();
            StateHasChanged();
        }

        private async Task SelectClassStep3Async(ClassGroups2 cg2)
        {
            // The third column filters by this group, and HandleSaveClass uses it as the parent of
            // new classes.
            _classL2 = cg2.Nr;
            _classButtonSelected[$"l2-{cg2.Nr}"] = true;
            LoadingState.SetLoadingState(true);
            await Task.Delay(1);

            var class3Result = await ToolsApi.GetClassGroups3sAsync(cancellationToken: CancellationToken);
            LoadingState.SetLoadingState(show: false);
            if (class3Result.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {class3Result.FirstError.Description}");
            }
            else
            {
                // All classes are kept; RenderClassColumns draws only those whose ClassGroup2Nr
                // equals _classL2, and each starts unselected.
                _classes = class3Result.Value.Value.ToList();
                foreach (var cs in _classes)
                {
                    _classButtonSelected[$"l3-{cs.Nr}"] = false;
                }
            }
            StateHasChanged();
        }

        private async Task SelectClassFinal(Entities.Data.Class cs)
        {
            // The highlight is set just before the dialog closes; HandleClassSelectAsync then
            // passes the number on.
            _classButtonSelected[$"l3-{cs.Nr}"] = true;
            _classSelectedNr = cs.Nr;
            _classSelectedName = cs.Name;
            await HandleClassSelectAsync();
        }

        private async Task HandleSaveClass()
        {

            // Only the result for the path taken, create or update, is assigned in the switch
            // below.
            ErrorOr<Created> queryResultCreated = default;
            ErrorOr<Updated> queryResultUpdated = default;
            // A level outside 1 to 3 makes no call, yet the dialog still closes at the end.
            switch (_editedClassLevel)
            {

                case 1:
                    ClassGroups1Dto updTool1 = new()
                    {
                        Name = _editedClassName
                    };

                    // The add buttons open the form with number 0, so 0 means create and any other
                    // number means update.
                    if (_editedClassNr == 0)
                    {
                        queryResultCreated = await ToolsApi.CreateClassGroup1Async(updTool1, CancellationToken);
                    }
                    else
                    {
                        updTool1.Nr = _editedClassNr;
                        queryResultUpdated = await ToolsApi.UpdateClassGroup1Async(updTool1, CancellationToken);
                    }
                    // Reloads the first column so the new or renamed group appears.
                    await SelectClassStep1Async();
                    break;
                case 2:
                    // New level-2 groups go under the level-1 group picked last.
                    ClassGroups2Dto updTool2 = new()
                    {
                        Name = _editedClassName,
                        ClassGroup1Nr = _classL1
                    };

                    if (_editedClassNr == 0)
                    {
                        queryResultCreated = await ToolsApi.CreateClassGroup2Async(updTool2, CancellationToken);
                    }
                    else
                    {
                        updTool2.Nr = _editedClassNr;
                        queryResultUpdated = await ToolsApi.UpdateClassGroup2Async(updTool2, CancellationToken);
                    }

                    // Reruns step 2 for the current parent, looked up by number in the loaded
                    // level-1 list; if it is not found, no reload happens.
                    foreach (var cg1 in _classGroups1)
                    {
                        if (cg1.Nr == _classL1)
                        {
                            await SelectClassStep2Async(cg1);
                        }
                    }
                    break;

                case 3:
                    // An empty comment is replaced by "-" before sending, and the field keeps the
                    // "-".
                    if (_editedClassComment.Length < 1)
                    {
                        _editedClassComment = "-";
                    }
                    ClassDto updTool3 = new()
                    {
                        Name = _editedClassName,
                        ClassGroup2Nr = _classL2,
                        Comment = _editedClassComment
                    };

                    if (_editedClassNr == 0)
                    {
                        queryResultCreated = await ToolsApi.CreateClassGroup3Async(updTool3, CancellationToken);
                    }
                    else
                    {
                        updTool3.Nr = _editedClassNr;
                        queryResultUpdated = await ToolsApi.UpdateClassGroup3Async(updTool3, CancellationToken);
                    }

                    // Same reload pattern as level 2, for the chosen level-2 group through step 3.
                    foreach (var cg2 in _classGroups2)
                    {
                        if (cg2.Nr == _classL2)
                        {
                            await SelectClassStep3Async(cg2);
                        }
                    }

                    break;
            }

            // Errors are logged only after the column has been reloaded.
            if (queryResultCreated.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {queryResultCreated.FirstError.Description}");
            }
            if (queryResultUpdated.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {queryResultUpdated.FirstError.Description}");
            }
            // The edit dialog closes whether the call succeeded or failed.
            _showClassEditModal = false;
        }

        private void HandleCancelClass()
        {
            _showClassEditModal = false;
        }

        /// <summary>
        /// Deletes the entry of the given level and number, then reloads its column the same way
        /// HandleSaveClass does; level 0, the default, calls nothing. Delete buttons for levels 1
        /// and 2 are drawn only for entries with no known children.
        /// </summary>
        private async Task DeleteClass(int level = 0, int nr = 0)
        {
            ErrorOr<Deleted> queryResult = default;
            switch (level)
            {
                case 1:
                    queryResult = await ToolsApi.DeleteClassGroup1Async(nr, CancellationToken);
                    await SelectClassStep1Async();
                    break;
                case 2:
                    queryResult = await ToolsApi.DeleteClassGroup2Async(nr, CancellationToken);
                    foreach (var cg1 in _classGroups1)
                    {
                        if (cg1.Nr == _classL1)
                        {
                            await SelectClassStep2Async(cg1);
                        }
                    }
                    break;
                case 3:
                    queryResult = await ToolsApi.DeleteClassGroup3Async(nr, CancellationToken);
                    foreach (var cg2 in _classGroups2)
                    {
                        if (cg2.Nr == _classL2)
                        {
                            await SelectClassStep3Async(cg2);
                        }
                    }
                    break;
            }

            if (queryResult.IsError)
            {
                LogError($"{Localize[Translations.Messages_General_Error]}: {queryResult.FirstError.Description}");
            }
        }

        /// <summary>
        /// Opens the edit dialog and copies the current name, and for classes the comment, of the
        /// entry with this number into the form fields.
        /// </summary>
        private void EditClass(int level = 0, int nr = 0)
        {
            _showClassEditModal = true;
            _editedClassLevel = level;
            _editedClassNr = nr;
            // The comment is cleared first because only level-3 entries load one below.
            _editedClassComment = "";

            switch (level)
            {
                case 1:
                    foreach (var cs in _classGroups1)
                    {
                        if (cs.Nr == nr)
                        {
                            _editedClassName = cs.Name;
                        }
                    }
                    break;
                case 2:
                    foreach (var cs in _classGroups2)
                    {
                        if (cs.Nr == nr)
                        {
                            _editedClassName = cs.Name;
                        }
                    }
                    break;
                case 3:
                    if (nr > 0)
                    {
                        foreach (var cs in _classes)
                        {
                            if (cs.Nr == nr)
                            {
                                _editedClassName = cs.Name;
                                _editedClassComment = cs.Comment;
                            }
                        }
                    }
                    else
                    {
                        // A new class starts with an empty name and comment.
                        _editedClassName = "";
                        _editedClassComment = "";
                    }
                    break;
            }
        }

        // RENDER /////////////////////////////////////////////////////////////////////////////////////////////////////
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Main button: shows the current title and opens the picker by running step 1.
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Variant", Variant.Filled);
            builder.AddComponentParameter(2, "Color", Color.Primary);
            builder.AddComponentParameter(3, "StartIcon", _menuIcon);
            builder.AddComponentParameter(4, "OnClick", Click(SelectClassStep1Async));
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, _classSelectButtonTitle)));
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n");
            builder.OpenComponent<MudIconButton>(7);
            builder.AddComponentParameter(8, "Icon", _closeIcon);
            // The clear button stays in the tree but is hidden by style while no class is
            // selected.
            builder.AddComponentParameter(9, "Style", _classSelectedNr > 0 ? _clearClassSelectionBtnStyle : _hiddenStyle);
            builder.AddComponentParameter(10, "OnClick", Click(ClearClassSelection));
            builder.CloseComponent();

            // The dialog exists only while the flag is set, so Visible is fixed at true and
            // closing means dropping it from the tree.
            if (_classSelectionVisible)
            {
                builder.OpenComponent<MudDialog>(11);
                builder.AddComponentParameter(12, "Visible", true);
                // The close button or Escape reports false here and runs HandleClassClose;
                // backdrop clicks are turned off below.
                builder.AddComponentParameter(13, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible =>
                {
                    if (!visible)
                    {
                        HandleClassClose();
                    }
                }));
                builder.AddComponentParameter(14, "Options", new DialogOptions
                {
                    MaxWidth = MaxWidth.Medium,
                    FullWidth = true,
                    CloseButton = true,
                    CloseOnEscapeKey = true,
                    BackdropClick = false
                });
                builder.AddComponentParameter(15, "TitleContent", (RenderFragment)(title => RenderTitle(title, (string)Localize[Translations.Components_ToolTypeSel_Title])));
                builder.AddComponentParameter(16, "DialogContent", (RenderFragment)RenderClassColumns);
                builder.AddComponentParameter(17, "DialogActions", (RenderFragment)(actions =>
                {
                    actions.OpenComponent<MudButton>(0);
                    actions.AddComponentParameter(1, "Variant", Variant.Outlined);
                    actions.AddComponentParameter(2, "OnClick", Click(HandleClassClose));
                    actions.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, (string)Localize[Translations.Components_Cancel_Button])));
                    actions.CloseComponent();
                }));
                // Keeps the dialog instance so the close handlers can call CloseAsync on it.
                builder.AddComponentReferenceCapture(18, value => _dialog = (MudDialog)value);
                builder.CloseComponent();
            }

            // Edit dialog, present while _showClassEditModal is set; Save and Cancel both clear
            // the flag.
            if (_showClassEditModal)
            {
                builder.OpenComponent<MudDialog>(19);
                builder.AddComponentParameter(20, "Visible", true);
                builder.AddComponentParameter(21, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible =>
                {
                    if (!visible)
                    {
                        HandleCancelClass();
                    }
                }));
                builder.AddComponentParameter(22, "Options", new DialogOptions
                {
                    MaxWidth = MaxWidth.Small,
                    FullWidth = false,
                    CloseButton = true,
                    CloseOnEscapeKey = true,
                    BackdropClick = false
                });
                builder.AddComponentParameter(23, "TitleContent", (RenderFragment)(title => RenderTitle(title, "Edit class")));
                builder.AddComponentParameter(24, "DialogContent", (RenderFragment)RenderEditClassForm);
                builder.AddComponentParameter(25, "DialogActions", (RenderFragment)(actions =>
                {
                    actions.OpenComponent<MudButton>(0);
                    actions.AddComponentParameter(1, "Variant", Variant.Filled);
                    actions.AddComponentParameter(2, "Color", Color.Primary);
                    actions.AddComponentParameter(3, "OnClick", Click(HandleSaveClass));
                    actions.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Save")));
                    actions.CloseComponent();
                    actions.AddMarkupContent(5, "\n");
                    actions.OpenComponent<MudButton>(6);
                    actions.AddComponentParameter(7, "Variant", Variant.Outlined);
                    actions.AddComponentParameter(8, "OnClick", Click(HandleCancelClass));
                    actions.AddComponentParameter(9, "ChildContent", (RenderFragment)(content => content.AddContent(0, (string)Localize[Translations.Components_Cancel_Button])));
                    actions.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Builds three side-by-side columns: level-1 groups, level-2 groups of _classL1, and
        /// classes of _classL2. Each row has delete, edit and select buttons, and an add button
        /// ends a column whenever its list is not empty.
        /// </summary>
        private void RenderClassColumns(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-4");
            if (_classGroups1.Count > 0)
            {
                foreach (var cg in _classGroups1)
                {
                    // Each item gets its own region so the fixed sequence numbers inside it can
                    // repeat on every loop pass.
                    builder.OpenRegion(4);
                    // A group with known level-2 children gets no delete button.
                    if (!_l2Classes.Contains(cg.Nr))
                    {
                        RenderIconButton(builder, 0, _deleteIcon, Click(() => DeleteClass(1, cg.Nr)));
                    }
                    RenderIconButton(builder, 1, _editIcon, Click(() => EditClass(1, cg.Nr)));
                    RenderSelectButton(builder, 2, $"l1-{cg.Nr}", cg.Name, Click(() => SelectClassStep2Async(cg)));
                    builder.CloseRegion();
                }
                RenderIconButton(builder, 5, _addIcon, Click(() => EditClass(1, 0)));
            }
            builder.CloseElement();
            builder.AddMarkupContent(6, "\n");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-4");
            if (_classGroups2.Count > 0)
            {
                foreach (var cg in _classGroups2)
                {
                    // _classGroups2 holds every level-2 group, so only children of the chosen
                    // level-1 group are drawn.
                    if (_classL1 == cg.ClassGroup1Nr)
                    {
                        builder.OpenRegion(9);
                        if (!_l3Classes.Contains(cg.Nr))
                        {
                            RenderIconButton(builder, 0, _deleteIcon, Click(() => DeleteClass(2, cg.Nr)));
                        }
                        RenderIconButton(builder, 1, _editIcon, Click(() => EditClass(2, cg.Nr)));
                        RenderSelectButton(builder, 2, $"l2-{cg.Nr}", cg.Name, Click(() => SelectClassStep3Async(cg)));
                        builder.CloseRegion();
                    }
                }
                // The add button shows whenever any level-2 group is loaded, even when none
                // belongs to _classL1.
                RenderIconButton(builder, 10, _addIcon, Click(() => EditClass(2, 0)));
            }
            builder.CloseElement();
            builder.AddMarkupContent(11, "\n");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-4");
            if (_classes.Count > 0)
            {
                foreach (var cs in _classes)
                {
                    if (_classL2 == cs.ClassGroup2Nr)
                    {
                        builder.OpenRegion(14);
                        // Unlike groups, every class gets a delete button.
                        RenderIconButton(builder, 0, _deleteIcon, Click(() => DeleteClass(3, cs.Nr)));
                        builder.AddMarkupContent(1, "\n");
                        RenderIconButton(builder, 2, _editIcon, Click(() => EditClass(3, cs.Nr)));
                        RenderSelectButton(builder, 3, $"l3-{cs.Nr}", cs.Name, Click(() => SelectClassFinal(cs)));
                        builder.CloseRegion();
                    }
                }
                RenderIconButton(builder, 15, _addIcon, Click(() => EditClass(3, 0)));
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Form for the edit dialog; the comment field appears only for level-3 entries.
        /// </summary>
        private void RenderEditClassForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-12");
            // Typed text is written straight into the field through the setter lambda, so Save
            // reads the latest value.
            RenderTextField(builder, 4, "Classname:", "Classname", _editedClassName, value => _editedClassName = value);
            if (_editedClassLevel == 3)
            {
                RenderTextField(builder, 5, "Comment:", "comment", _editedClassComment, value => _editedClassComment = value);
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws a label above an outlined text field that reports changes through setValue,
        /// wrapped in a region so the caller can place it at any sequence number.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, int sequence, string label, string placeholder, string value, Action<string> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(content => content.AddContent(0, label)));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");
            builder.OpenComponent<MudTextField<string>>(3);
            builder.AddComponentParameter(4, "Placeholder", placeholder);
            builder.AddComponentParameter(5, "Variant", Variant.Outlined);
            builder.AddComponentParameter(6, "Margin", Margin.Dense);
            builder.AddComponentParameter(7, "Value", value);
            // The callback is created with this component as receiver, so the change goes through
            // it.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private static void RenderTitle(RenderTreeBuilder builder, string title)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", Typo.h6);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Small icon-only button, in its own region so callers can give any sequence number.
        /// </summary>
        private static void RenderIconButton(RenderTreeBuilder builder, int sequence, string icon, EventCallback<MouseEventArgs> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudIconButton>(0);
            builder.AddComponentParameter(1, "Icon", icon);
            builder.AddComponentParameter(2, "OnClick", onClick);
            builder.AddComponentParameter(3, "Size", Size.Small);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Select button drawn filled and primary when its key is marked in _classButtonSelected
        /// and as plain text otherwise; a line break follows so the buttons stack.
        /// </summary>
        private void RenderSelectButton(RenderTreeBuilder builder, int sequence, string key, string name, EventCallback<MouseEventArgs> onClick)
        {
            // A key never set reads as false.
            var selected = _classButtonSelected.GetValueOrDefault(key);
            builder.OpenRegion(sequence);
            builder.AddMarkupContent(0, "\n");
            builder.OpenComponent<MudButton>(1);
            builder.AddComponentParameter(2, "Variant", selected ? Variant.Filled : Variant.Text);
            builder.AddComponentParameter(3, "Color", selected ? Color.Primary : Color.Default);
            builder.AddComponentParameter(4, "OnClick", onClick);
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, name)));
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\n<br>");
            builder.CloseRegion();
        }

        /// <summary>
        /// Both overloads wrap a handler, async or not, as a click callback with this component as
        /// receiver; the Action form lets void methods such as HandleClassClose be bound.
        /// </summary>
        private EventCallback<MouseEventArgs> Click(Func<Task> handler)
        {
            return EventCallback.Factory.Create<MouseEventArgs>(this, handler);
        }

        private EventCallback<MouseEventArgs> Click(Action handler)
        {
            return EventCallback.Factory.Create<MouseEventArgs>(this, handler);
        }
    }
}
