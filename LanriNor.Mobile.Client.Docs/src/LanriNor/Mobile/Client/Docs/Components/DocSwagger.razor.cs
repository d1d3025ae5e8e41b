namespace LanriNor.Mobile.Client.Docs.Components;

public partial class DocSwagger
{
}
