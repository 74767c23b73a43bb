/*
 * Plays the intro cutscene as a chain of tween callbacks. Each CGFImageAinm image-callback starts
 * the next image: begin, then images 0, 2 and 4, then image 6, which moves by its own tween. Words
 * callbacks change the caption, restart the typewriter and loop the audio. The typewriter's finish
 * callback turns looping off. The chain ends by fading the end image in and out, hiding the
 * overlays and calling GameStart.ChangeSc.
 */
using UnityEngine;

public class CGManage : MonoBehaviour {

    public GameObject[] m_images;
    public GameObject m_begin;
    public GameObject m_end;
    public GameObject m_toOld;
    public GameObject m_ziBg;
    public GameObject m_kuang;
    public GameObject m_heidi;
    public UILabel m_zi;
    public AudioSource m_audio;

    public GameStart m_start;

    /// <summary>
    /// The typewriter callback only turns audio looping off when a caption finishes typing.
    /// </summary>
    public void stratCGAnima()
    {
        runCGBegin();
        m_zi.gameObject.GetComponent<TypewriterEffect>().m_callBack = new EventDelegate.Callback(WrodsCallBack);

    }
    public void runCGBegin()
    {

        // There is no words callback and no delay, so runCGImage1 starts almost at once while the
        // begin image fades over 3 s.
        m_begin.GetComponent<CGFImageAinm>().RunAim(0.0f, 0.0f, 3.0f, new Vector3(0, 0, 0), null, new EventDelegate.Callback(runCGImage1));

    }


    public void runCGImage1()
    {
        
        m_zi.text = "1937年敌人发动了全面侵略战争。";
        // This image's callback starts runCGImage3 about 10 s in, and changeWords1 swaps the
        // caption at 11.8 s.
        m_images[0].GetComponent<CGFImageAinm>().RunAim(16.0f, 10.0f, 6.0f, new Vector3(0, 100, 0), new EventDelegate.Callback(changeWords1), new EventDelegate.Callback(runCGImage3));
        m_audio.loop = true;
        m_audio.Play();
    }


    public void changeWords1()
    {
        // Each caption change restarts the typewriter and the looping audio; WrodsCallBack later
        // ends the loop.
        m_zi.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
        m_zi.text = "祖国大地一片焦土，，，，";
        m_audio.loop = true;
        m_audio.Play();
    }

    public void runCGImage3()
    {
        m_images[2].SetActive(true);
        m_images[2].GetComponent<CGFImageAinm>().RunAim(16.0f, 10.0f, 6.0f, new Vector3(100, 50, 0), new EventDelegate.Callback(changeWords2), new EventDelegate.Callback(runCGImage5));
    }

    public void changeWords2()
    {
        m_zi.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
        m_zi.text = "同胞至此生活在水深火热之中。";
        m_audio.loop = true;
        m_audio.Play();
    }

    public void runCGImage5()
    {
        m_images[4].SetActive(true);
        m_images[4].GetComponent<CGFImageAinm>().RunAim(16.0f, 10.0f, 6.0f, new Vector3(0, 100, 0), new EventDelegate.Callback(changeWords3), new EventDelegate.Callback(runCGImage7));
    }

    public void changeWords3()
    {
        m_zi.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
        m_zi.text = "面对敌人的侵略！ 我们的改变就从这里开始。。。。";
        m_audio.loop = true;
        m_audio.Play();
        // Also fades m_toOld to 0.2 alpha over 0.5 s.
        TweenAlpha.Begin(m_toOld, 0.5f, 0.2f);
    }

    public void runCGImage7()
    {
        // This image moves by its own tween instead of RunAim, so it does not destroy itself;
        // endCall removes it.
        m_images[6].SetActive(true);

        TweenPosition tpos = TweenPosition.Begin(m_images[6],8.0f,new Vector3(0 , 0, 0));
        tpos.AddOnFinished(new EventDelegate.Callback(runEndImage));
    }

    public void runEndImage()
    {
        m_end.SetActive(true);
        TweenAlpha t1 = TweenAlpha.Begin(m_end, 3.0f, 1.0f);
        t1.AddOnFinished(new EventDelegate.Callback(endCall));
    }

    public void endCall()
    {
        Object.Destroy(m_images[6]);
        m_toOld.SetActive(false);
        m_ziBg.SetActive(false);
        m_kuang.SetActive(false);
        m_heidi.SetActive(false);
        m_zi.gameObject.SetActive(false);
        // showGameStart runs only after m_end has faded back out.
        TweenAlpha t1 = TweenAlpha.Begin(m_end, 1.0f, 0.0f);
        t1.AddOnFinished(new EventDelegate.Callback(showGameStart));
    }
    public void WrodsCallBack()
    {
        // The audio then stops when the current play of the clip ends.
        m_audio.loop = false;
    }

    public void showGameStart()
    {
        m_start.ChangeSc();
        this.gameObject.SetActive(false);
    }

}
