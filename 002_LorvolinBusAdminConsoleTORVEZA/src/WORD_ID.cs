namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// オプション画面の語句ID (each member's value is the word number in its name)
    /// </summary>
    public enum WORD_ID
    {
        WORD_13200004 = 13200004,
        WORD_13200005 = 13200005,
        WORD_13200006 = 13200006,
        WORD_13200007 = 13200007,
        WORD_13200008 = 13200008,
        WORD_13200009 = 13200009,
        WORD_13200010 = 13200010,
        WORD_13200011 = 13200011,
        WORD_13200012 = 13200012,
        WORD_13200014 = 13200014,
        WORD_13200015 = 13200015,
        WORD_13200020 = 13200020,
        WORD_13200024 = 13200024,
        WORD_13200025 = 13200025,
    }
}
