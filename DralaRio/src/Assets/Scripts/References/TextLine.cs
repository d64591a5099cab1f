/// <summary>
/// Wraps a single char array; a default instance holds a null array.
/// </summary>
public struct TextLine
{
  public char[] characterArray;
}
