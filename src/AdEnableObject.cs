/*
 * Deactivates its own GameObject at Start whenever AdManager.IsAd is false.
 */
using UnityEngine;

public class AdEnableObject : MonoBehaviour
{
    void Start()
    {
        //広告が有効になってなかったら
        if (!AdManager.IsAd)
        {
            //オブジェクト消す
            gameObject.SetActive(false);
        }
    }
}
