using UnityEngine;

/// <summary>
/// シーンに一つだけあるクラスの取得用
/// Instance はシーン上の T（派生クラスも含む）を探して返し、無ければ null。
/// シーンが切り替わって前のものが破棄されたら探し直す。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			//破棄されていたら探し直す
			if (instance == null)
			{
				T[] list = FindObjectsOfType<T>();
				instance = list.Length > 0 ? list[0] : null;
			}
			return instance;
		}
	}
}
