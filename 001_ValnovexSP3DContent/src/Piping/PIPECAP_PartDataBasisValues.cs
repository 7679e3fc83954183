namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Part data basis values of the faceted (polygon) caps: 6, 8 and 10 faces.
    /// </summary>
    public enum PIPECAP_PartDataBasisValues
    {
        PIPECAP_PartData_1087 = 1087,
        PIPECAP_PartData_1088 = 1088,
        PIPECAP_PartData_1089 = 1089
    }
}
