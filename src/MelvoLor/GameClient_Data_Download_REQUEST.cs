/*
 * Request packet carrying an event name, entity ID, request text and data type.
 */
namespace MelvoLor{

public class GameClient_Data_Download_REQUEST
{
	public string event_name;
	public string entity_ID;
	public string request;
	public string data_type;
}
}
