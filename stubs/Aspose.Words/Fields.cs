// Stand-in for the namespace Aspose.Words.Fields, which the report code imports but does not use.
// Nothing is handed on; field updating itself is Document.UpdateFields (Document.cs).
namespace Aspose.Words.Fields
{
    internal static class FieldsNamespace
    {
    }
}
