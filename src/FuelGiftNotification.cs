/// <summary>
/// A fuel gift to send: who sends it, to whom, how much, on which network and of which kind.
/// </summary>
public class FuelGiftNotification
{
    public string SenderId;
    public string ReceiverId;
    public int Amount;
    public eSocialNetwork Network;
    public int Type;
}
