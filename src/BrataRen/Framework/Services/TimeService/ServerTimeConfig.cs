/*
 * Supplies fixed settings for a server time request: the endpoint address and a connection timeout
 * of 5.
 */
using UnityEngine;

namespace BrataRen.Framework.Services.TimeService
{
    public class ServerTimeConfig
    {
        public static string EndPoint
        {
            get => "http://www.worldtimeserver.com/handlers/GetData.ashx?action=GCTData&_=1491986664308";
        }

        public static float ConnectionTimeout { get => 5; }
    }
}
