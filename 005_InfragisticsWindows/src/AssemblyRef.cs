/// <summary>
/// Holds compile-time constants that describe the assembly: the base name of its string resources,
/// a public-key suffix for building full assembly names, and the assembly name, product,
/// description and build configuration strings. Being constants, they are copied into each place
/// that uses them.
/// </summary>
internal class AssemblyRef
{
    // Base Resource Name
    public const string BaseResourceName = "Infragistics.Windows.strings";

    #region AssemblySuffixFull
    internal const string AssemblySuffixFull
        = ", PublicKey=0024000004800000940000000602000000240000525341310004000001000100" +
        "01afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf93051" +
        "9614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9b" +
        "a4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de3073920088" +
        "7c5407c8a68c90345cbc4f1";
    #endregion // AssemblySuffixFull

    // Product
    internal const string AssemblyName = "Infragistics.WPF.DataPresenter";
    internal const string AssemblyProduct = "Infragistics Ultimate";
    internal const string AssemblyDescriptionBase = "Multi-Format Data Presentation Component for WPF";
    internal const string Configuration = "Release";


}
