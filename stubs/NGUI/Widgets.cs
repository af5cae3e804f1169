// Stand-in for NGUI's widgets and NGUITools. Nothing is drawn: a widget keeps what it would show.
using UnityEngine;

public class UISprite : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class SpringPosition : MonoBehaviour
{
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    // There is no audio device: a sound is only logged.
    public static void PlaySound(AudioClip clip)
    {
        PlaySound(clip, 1f, 1f);
    }

    public static void PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip != null && soundVolume > 0f)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }
}
