/*
 * Serializable pair of a name and a multi-line text body. It is filled through the constructor or
 * Set and read through Name and Contents; the parameterless constructor leaves both to Set or
 * serialization.
 */
using UnityEngine;

[System.Serializable]
public class TextContents
{
    
    //名前欄
    [SerializeField]
    private string 名前欄;
    [SerializeField]
    [TextArea(1, 5)]
    private string 内容;
    

    public TextContents() { }
    public TextContents(string name, string contents)
    {
        名前欄 = name;
        内容 = contents;
    }

    /// <summary>
    /// セットする
    /// </summary>
    public void Set(string name, string contents)
    {
        名前欄 = name;
        内容 = contents;
    }

    /// <summary>
    /// 名前
    /// </summary>
    public string Name
    {
        get { return 名前欄; }
    }

    /// <summary>
    /// テキスト
    /// </summary>
    public string Contents
    {
        get { return 内容; }
    }
}
