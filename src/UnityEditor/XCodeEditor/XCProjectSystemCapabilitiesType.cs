namespace UnityEditor.XCodeEditor
{
    /// <summary>
    /// Is There any generic way to enumerate this stuff !?!
    /// </summary>
    public enum XCProjectSystemCapabilitiesType
    {
        /// <summary>
        /// The first value is pinned to 0, so inserting members above it shifts later values.
        /// </summary>
        XCProjectSystemCapabilitiesTypeApplePay = 0,
        XCProjectSystemCapabilitiesTypeApplePush,
        XCProjectSystemCapabilitiesTypeAppleiCloud,
    }

}
