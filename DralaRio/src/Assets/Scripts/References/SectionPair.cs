/// <summary>
/// Plain value pair of a section string and a key string, both null by default.
/// </summary>
public struct SectionPair
{
  public string section;
  public string key;
}
