/*
 * Kinds of barcode value: methodic id, ordinal, expiration date, serie name.
 */
namespace MethodicDescriptionLib.Enums
{
    public enum BarcodeValueSystemType
    {
        MethodicId,
        Ordinal,
        ExpirationOn,
        SerieName
    }
}
