// Stand-in for Blazored.FluentValidation's FluentValidationValidator: runs the model's FluentValidation validator on the cascaded EditContext.
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

/// <summary>
/// This stub takes no parameters. The library component accepts a Validator and options such as
/// DisableAssemblyScanning, so here the validator comes only from the service provider or from a
/// scan of the model's assembly.
/// </summary>
public class FluentValidationValidator : ComponentBase, IDisposable
{
    private ValidationMessageStore? _messages;
    private IValidator? _validator;

    [CascadingParameter] private EditContext? EditContext { get; set; }

    [Inject] private IServiceProvider ServiceProvider { get; set; } = default!;

    protected override void OnInitialized()
    {
        if (EditContext is null)
        {
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} requires a cascading EditContext, e.g. inside an EditForm.");
        }

        var modelType = EditContext.Model.GetType();
        var validatorType = typeof(IValidator<>).MakeGenericType(modelType);
        _validator = ServiceProvider.GetService(validatorType) as IValidator
            ?? modelType.Assembly.GetTypes()
                .Where(t => !t.IsAbstract && validatorType.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) is not null)
                .Select(t => (IValidator)Activator.CreateInstance(t)!)
                .FirstOrDefault();
        _messages = new ValidationMessageStore(EditContext);
        EditContext.OnValidationRequested += OnValidationRequested;
        EditContext.OnFieldChanged += OnFieldChanged;
    }

    private void OnValidationRequested(object? sender, ValidationRequestedEventArgs e) => Validate(null);

    private void OnFieldChanged(object? sender, FieldChangedEventArgs e) => Validate(e.FieldIdentifier);

    private void Validate(FieldIdentifier? field)
    {
        if (_validator is null)
        {
            return;
        }

        var context = new ValidationContext<object>(EditContext!.Model);
        var result = _validator.Validate(context);
        if (field is { } f)
        {
            _messages!.Clear(f);
            _messages.Add(f, result.Errors.Where(e => e.PropertyName == f.FieldName).Select(e => e.ErrorMessage));
        }
        else
        {
            _messages!.Clear();
            foreach (var error in result.Errors)
            {
                _messages.Add(EditContext.Field(error.PropertyName), error.ErrorMessage);
            }
        }

        EditContext.NotifyValidationStateChanged();
    }

    public void Dispose()
    {
        if (EditContext is not null)
        {
            EditContext.OnValidationRequested -= OnValidationRequested;
            EditContext.OnFieldChanged -= OnFieldChanged;
        }
    }
}
