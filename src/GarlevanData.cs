using System;

/// <summary>
/// The back end's keys and addresses, read from Resources/GarlevanData.json.
/// </summary>
[Serializable]
public class GarlevanData
{
    public string PARSE_APP_KEY;
    public string PARSE_REST_API_KEY;
    public string PARSE_URL_GIFTS;
    public string PARSE_URL_FUNCTIONS;
}
