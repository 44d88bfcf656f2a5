/*
 * Holds settings for XML output: the encoding (UTF-8 by default), the namespace and prefix,
 * whether to format the output, and the indentation, which defaults to two spaces.
 */
using System.Text;

namespace Meldevio.Economy.ExportDLL
{
  public class GeneralXMLDataClass
  {

    public enum IndentCharacterTypes
    {
      Space,Tab
    }

    public System.Text.Encoding Encoding = System.Text.Encoding.UTF8;
    public string NameSpace = "";
    public string Prefix = "";
    public bool FormatXML = true;
    public int Indentation = 2;
    public char IndentCharacter = ' ';
  }

}
