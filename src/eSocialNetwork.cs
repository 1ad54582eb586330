/// <summary>
/// Three social network choices: FB, VK and Social.
/// </summary>
public enum eSocialNetwork
{
    FB,
    VK,
    Social
}
