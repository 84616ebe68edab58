/*
 * Fades a loading cover in and out using the AnimatedAlpha items in objs; the fade loops drive
 * only the first two. Start destroys every LoadingAnimation component in the scene other than
 * Instance and keeps this GameObject across scene loads. AnimaStart and AnimaStop each stop any
 * running fade, reset alpha and enable the covers, then lerp alpha over the given seconds of
 * Time.timeSinceLevelLoad. Only AnimaStop disables the covers at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingAnimation : Singleton<LoadingAnimation>
{
    private static readonly MonoBehaviour mMonoBehaviour;

    [SerializeField]
    //カバー
    private List<AnimatedAlpha> objs;

    void Start()
    {
        //LoadingAnimation用のスクリプトをすべて取得
        var list = GameObject.FindObjectsOfType<LoadingAnimation>();

        //Instanceがあったら
        if (LoadingAnimation.Instance != null)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].GetInstanceID() != LoadingAnimation.Instance.GetInstanceID())
                {
                    Destroy(list[i]);
                }
            }
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void AnimaStart(float fadein)
    {
        // A fade still running stops here, so it cannot hide the covers after this one starts.
        StopAllCoroutines();
        objs.ForEach(obj =>
        {
            obj.alpha = 0;
            obj.gameObject.SetActive(true);
        });

        StartCoroutine(IAnimaStart(fadein));
    }

    private IEnumerator IAnimaStart(float fadein)
    {
        //今の時間
        float starttime = Time.timeSinceLevelLoad;
        //差分
        float diff = Time.timeSinceLevelLoad - starttime;

        // The loop runs one more frame after diff passes fadein, and Mathf.Lerp clamps that last
        // ratio to full alpha. For example, with fadein 0.5 the loop ends on the first frame after
        // diff exceeds 0.5.
        while (diff <= fadein)
        {
            //差分更新
            diff = Time.timeSinceLevelLoad - starttime;
            objs[0].alpha = Mathf.Lerp(0, 1, diff / fadein);
            objs[1].alpha = Mathf.Lerp(0, 1, diff / fadein);

            yield return null;
        }
    }

    public void AnimaStop(float fadeout)
    {
        StopAllCoroutines();
        objs.ForEach(obj =>
        {
            obj.alpha = 1;
            obj.gameObject.SetActive(true);
        });

        StartCoroutine(IAnimaStop(fadeout));
    }

    private IEnumerator IAnimaStop(float fadeout)
    {
        //今の時間
        float starttime = Time.timeSinceLevelLoad;
        //差分
        float diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= fadeout)
        {
            //差分更新
            diff = Time.timeSinceLevelLoad - starttime;
            objs[0].alpha = Mathf.Lerp(1, 0, diff / fadeout);
            objs[1].alpha = Mathf.Lerp(1, 0, diff / fadeout);

            yield return null;
        }

        objs.ForEach(obj =>
        {
            obj.alpha = 0;
            obj.gameObject.SetActive(false);
        });
    }
}
