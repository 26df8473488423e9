/*
 * When the logon scene starts, play data is initialised first and then logs data.
 */
using UnityEngine;


namespace WELRINOR
{
    public class LogonManager : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

          Game.C_PlayerData.Play.IniPlayData();
          Game.C_PlayerData.Logs.IniLogsData();
        }
    }
}
