/*
 * Runs the SpriteRenderer material on this object as a post-processing pass: each rendered image
 * goes through it. ExecuteInEditMode also runs this in the editor.
 */
using UnityEngine;
using System.Collections;

///<summary>
/// 
/// 给画地图的摄像机添加小地图渲染效果的脚本
/// 
///</summary>
[ExecuteInEditMode]
public class Test : MonoBehaviour
{
    public RenderTexture minmap_texture;
    public Material minmap_material;
    private Material m;

    void Awake()
    {

        // Needs a SpriteRenderer on the same object.
        m = GetComponent<SpriteRenderer>().material;
    }
    void OnEnable()
    {
    }
    void Update()
    {

    }

    //后期特效处理
    void OnRenderImage(RenderTexture RTin, RenderTexture RTout)
    {
        // The material's shader alone decides what reaches RTout.
        Graphics.Blit(RTin, RTout, GetComponent<SpriteRenderer>().material);
    }

    IEnumerator a()
    {
        print("1");
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("a");
    }
}
