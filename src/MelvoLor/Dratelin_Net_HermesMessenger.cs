/*
 * Sends text strings as UDP datagrams from a socket that it creates itself.
 * Prepare_Messaging_Channel must run first to set the destination endpoint. Send encodes the
 * message as ASCII and logs socket errors rather than throwing them.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using System.Text;
namespace MelvoLor{
	[System.Serializable]
	public class Dratelin_Net_HermesMessenger
	{

		Socket Hermes = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,ProtocolType.Udp);
		
		IPAddress iP;
		IPEndPoint _EndPoint;

        public void Prepare_Messaging_Channel(string IpAddress, int port){
            // IPAddress.Parse accepts only a numeric address, not a host name.
            iP = IPAddress.Parse(IpAddress);
			_EndPoint = new IPEndPoint(iP,port);
        }
		public void Send(string message)
		{
            try{
                // With ASCII encoding, any character outside the 7-bit range is sent as '?'.
                var msg = Encoding.ASCII.GetBytes(message); /* Encode Message */
                Hermes.SendTo(msg,_EndPoint);
            }catch(SocketException e)
            {
                Debug.Log(e);
            }

		}



	}

}
