/*
 * Settings menu with sound and music sliders. init moves the stored values onto the sliders. The
 * change handlers copy each slider value back to its static field and to the stored setting;
 * VolumeManager then picks up the music value on its next frame and applies it to
 * AudioListener.volume.
 */
using UnityEngine;

public class SettingForm : FormInit
{
    public static float soundValue, musicValue;
    public GameObject soundSlider;
    public GameObject musicSlider;
    public GameObject restoreBtn;
    // Use this for initialization
    void Start()
    {
        restoreBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void init()
    {
        soundSlider.GetComponent<UISlider>().value = GameDataManager.gameData.SoundVolume;
        musicSlider.GetComponent<UISlider>().value = GameManager.getInstance().music;
    }

    public void SoundValueChanged()
    {
        soundValue = soundSlider.GetComponent<UISlider>().value;
        GameDataManager.gameData.SoundVolume = soundValue;
    }

    public void MusicValueChanged()
    {
        musicValue = musicSlider.GetComponent<UISlider>().value;
        GameManager.getInstance().music = musicValue; 
    }

    public void back()
    {
        // Ignored while the recharge overlay is shown, as in the level menu.
        if (RechargeManager.pre_static != null && RechargeManager.pre_static.activeSelf)
            return;
        GameManager.getInstance().menuManager.open("Sections");
    }
}
