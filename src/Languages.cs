/// <summary>
/// BR comes first, so it is the default language that texts apply before any choice is made.
/// </summary>
public enum Languages
{
    BR,
    EN
}
