using UnityEngine;

/// <summary>
/// 项目提供的脚本，用于控制NGUI的渲染队列。
/// </summary>
[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour
{

    public bool runOnlyOnce;
    /// <summary>
    /// 3000 is Unity's Transparent queue.
    /// </summary>
    public int renderQueue = 3000;

    // Use this for initialization
    void Start()
    {
        // Applies once at start so the queue is right before the first frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (renderer != null && renderer.sharedMaterial != null)
        {
            renderer.sharedMaterial.renderQueue = renderQueue;
        }
        // In the editor it keeps running each update, so edits to renderQueue show at once.
        if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        }
    }
}
