using UnityEngine;

/// <summary>
/// Applies the music setting to the global AudioListener volume, which also affects all sound
/// effects.
/// </summary>
public class VolumeManager : MonoBehaviour
{

    float musicVolume;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only writes when the value has changed, so the volume is not set on every frame.
        if (this.musicVolume != GameManager.getInstance().music)
        {
            this.musicVolume = GameManager.getInstance().music;
            AudioListener.volume = musicVolume;
        }
    }
}
