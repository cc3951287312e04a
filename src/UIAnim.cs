/*
 * Relay of no-argument methods. Each one sets a static flag, calls a singleton, or clears the back
 * bool on this object's Animator, so other scripts can react without holding a reference to this
 * object.
 */
using UnityEngine;

public class UIAnim : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void echoBossInfo()
    {
        // SectionForm.Update shows the boss info label when it sees this flag, then clears it.
        SectionForm.bossInfoEnable = true;
    }

    public void changeMenu()
    {
        MenuManager.changeState = true;
    }

    public void animFinished()
    {
        PlaneForm.animFinished = true;
    }

    public void scaleFinished()
    {
        PlaneForm.scaleFinished = true;
    }

    public void genMutilated()
    {
        BackGround.isMutilated = true;
    }

    public void closeMutilated()
    {
        BackGround.isMutilated = false;
    }

    public void RecordEcho()
    {
        BattleManager.echoRecordUI = true;
    }

    public void changeMusic()
    {
        MusicChange.instance.changeToBoss();
    }

    public void backExit()
    {
        Animator ator = gameObject.GetComponent<Animator>();
        ator.SetBool("back", false);
    }

    public void openLoading()
    {
        MenuManager.isLoading = true;
    }

    public void closeLoading()
    {
        MenuManager.isLoading = false;
    }

    public void bossFinal()
    {
        Monster.bossFinal = true;
        
    }

    public void playExp()
    {
        MusciManager.instance.playBigExp();
    }

    public void hide()
    {
        AnimEchos.echo = false;
    }

    public void over()
    {
        // WingMan.Update does not fire live volleys while stopFire is true, so clearing it lets
        // the wingmen shoot again.
        PlayerControl.stopFire = false;
    }
}
