// Stand-in for Unity's PlayerPrefs: it reads the prefs from PlayerPrefs.txt in the working folder,
// one key=value a line, as the scripts only read them.
using System.IO;

namespace UnityEngine {
    public static class PlayerPrefs {
        public static int GetInt(string key) {
            if (File.Exists("PlayerPrefs.txt")) {
                foreach (string line in File.ReadAllLines("PlayerPrefs.txt")) {
                    string[] pair = line.Split('=', 2);
                    if (pair.Length == 2 && pair[0].Trim() == key) {
                        return int.Parse(pair[1].Trim());
                    }
                }
            }
            // As in Unity, a key that was never saved gives 0.
            return 0;
        }
    }
}
