/// <summary>
/// Numeric region codes are fixed; note that none is 4 and au is 5.
/// </summary>
public enum CloudRegionCode
{
    eu = 0,
    us = 1,
    asia = 2,
    jp = 3,
    au = 5,
    none = 4,
}
