/// <summary>
/// Holds only TrasformType, whose two members are Truck and Tank.
/// </summary>
public class TruckBehaviour
{
    public enum TrasformType
    {
        Truck,
        Tank
    }
}
