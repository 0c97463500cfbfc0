/*
 * Enumerates the payload formats a RestRequest or RestResponse can declare; a new RestRequest
 * starts with Json, the first member.
 */
namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public enum ContentType
    {
        Json,
        FormUrlEncoded,
        JavaScript,
        Xml,
        Zip,
        ZipCompressed,
        Pdf,
        Sql,
        LdJson,
        Mpeg,
        Vorbis,
        FormData,
        TxtCss,
        Html,
        Csv,
        PlainText,
        Png,
        Jpeg,
        Gif,
        OctetStream,
        ApplicationCsv,
        ApplicationVndMsExcel
    }
}
