/*
 * BindAll registers no extension types and returns at once.
 */
using FairyGUI;

namespace EmojiUI
{
  public class EmojiUIBinder
  {
    public static void BindAll()
    {
    }
  }
}
