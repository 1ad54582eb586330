using System;
using System.Collections.Generic;

/// <summary>
/// A gift received, read from one row of the back end's gifts.
/// </summary>
public class ReceivedNotification
{
    public string MessageId;
    public string SenderId;
    public string ReceiverId;
    public int Amount;
    public eSocialNetwork Network;
    public int Type;

    /// <summary>
    /// Null when the row lacks its id, sender, amount or a known network.
    /// </summary>
    public static ReceivedNotification Parse(Dictionary<string, object> row)
    {
        object id, from, amount, network, to, giftId;
        eSocialNetwork parsedNetwork;
        if (row == null || !row.TryGetValue("objectId", out id) || !row.TryGetValue("from", out from)
            || !row.TryGetValue("amount", out amount) || !(amount is long || amount is double)
            || !row.TryGetValue("network", out network) || !Enum.TryParse(network as string, out parsedNetwork))
        {
            return null;
        }

        row.TryGetValue("to", out to);
        row.TryGetValue("giftId", out giftId);
        return new ReceivedNotification
        {
            MessageId = id as string,
            SenderId = from as string,
            ReceiverId = to as string,
            Amount = Convert.ToInt32(amount),
            Network = parsedNetwork,
            Type = giftId is long ? (int)(long)giftId : 0
        };
    }
}
