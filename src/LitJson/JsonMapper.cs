/*
 * Declares importer delegates, one untyped and internal and one mapping TJson to TValue.
 */
using LitJson;


namespace LitJson
{
    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
