/// <summary>
/// Plist value kinds in order: dict, array, number, boolean, string, date and data.
/// </summary>
public enum PlistValueType
{
    dict_value = 0,
    array_vaule = 1,
    number_value = 2,
    boolean_vaule = 3,
    string_vaule = 4,
    date_value = 5,
    data_value = 6
}
