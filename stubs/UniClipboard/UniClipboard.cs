// Stand-in for UniClipboard (the device clipboard for Unity): the text is kept in this process.
public static class UniClipboard
{
    static string text = string.Empty;

    public static void SetText(string str)
    {
        text = str ?? string.Empty;
    }

    public static string GetText()
    {
        return text;
    }
}
