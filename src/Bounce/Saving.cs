using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Bounce
{
    [System.Serializable]
    public class SaveData
    {
        public bool FancyModeEnabled;
        public bool GameClearedOnce;
        public int lastRoomIndex = 1;
        public float SFXVolume = 1;
        public float MusicVolume = 1;
        public List<int> clearedRooms = new List<int>();
    }

    /// <summary>
    /// The save file, a JSON file in the persistent data folder, loaded on first use.
    /// </summary>
    public static class Saving
    {
        private static SaveData sessionSaveData;

        private static string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "save.json"); }
        }

        public static SaveData SessionSaveData
        {
            get
            {
                if (sessionSaveData == null)
                {
                    sessionSaveData = File.Exists(SavePath) ? JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath)) : new SaveData();
                }
                return sessionSaveData;
            }
        }

        public static void SaveData()
        {
            File.WriteAllText(SavePath, JsonUtility.ToJson(SessionSaveData));
        }

        /// <summary>
        /// A fresh save starts at room 1, since scene 0 is the title.
        /// </summary>
        public static int GetLastRoom()
        {
            return SessionSaveData.lastRoomIndex;
        }

        public static void RoomCleared(int buildIndex)
        {
            if (!SessionSaveData.clearedRooms.Contains(buildIndex))
            {
                SessionSaveData.clearedRooms.Add(buildIndex);
            }
            SaveData();
        }

        public static bool GetRoomClearedState(int buildIndex)
        {
            return SessionSaveData.clearedRooms.Contains(buildIndex);
        }
    }
}
