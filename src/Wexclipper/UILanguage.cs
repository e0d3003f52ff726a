namespace Wexclipper
{
    /// <summary>
    /// German selects "de" for update checks and the German default clipboard name.
    /// </summary>
    enum UILanguage
    {
        English,
        German
    }
}
