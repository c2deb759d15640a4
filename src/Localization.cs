using UnityEngine;

public class Localization {

    public static string getText(string key)
    {
        TextAsset texts = Resources.Load("Localization") as TextAsset;
        foreach (string line in texts.text.Split('\n'))
        {
            string[] pair = line.Trim().Split('=');
            if (pair[0] == key)
                return pair[1];
        }
        return key;
    }
}
