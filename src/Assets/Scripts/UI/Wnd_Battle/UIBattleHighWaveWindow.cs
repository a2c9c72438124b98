/*
 * Starts the high-wave alert: it shows the boss or the monster image, turns on the banner and its
 * own music, pauses the camera's background music if a camera controller exists, and has the
 * player actor play a fixed voice line.
 */
using UnityEngine;

public class UIBattleHighWaveWindow : UIWindow
{
    public UIWidget highWave;
    public GameObject bossImage;
    public GameObject monsterImage;
    public AudioSource highWaveBGM;

    public void ShowHighWave(bool isBoss)
    {
        bossImage.SetActive(isBoss);
        monsterImage.SetActive(!isBoss);
        highWave.gameObject.SetActive(true);
        highWaveBGM.gameObject.SetActive(true);

        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().PauseBGM();
        }

        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;

        if (actor != null)
        {
            actor.PlaySentence("警示");
        }
    }
}
