/*
 * Captures a FairyGUI object as a Texture2D and hands the texture to a callback. Each call adds a
 * new one-shot behaviour to the GlobalController's GameObject, so every capture keeps its own
 * object and callback. The behaviour's coroutine puts the object into painting mode and waits one
 * frame. It then copies the render texture into a new Texture2D, gives it to the callback or
 * destroys it when there is none, leaves painting mode and removes itself.
 */
using FairyGUI;
using UnityEngine;

public class ShareScreenshotsTextHelper {

    public ShareScreenshotsTextHelper() {

    }

    public static void Screenshots(GObject dObject, System.Action<Texture2D> callback) {
        ShareScreenshotsBehaviour cellBehaviour = GetOrCreateItem();
        cellBehaviour.screenshots(dObject, callback);
    }

    private static ShareScreenshotsBehaviour GetOrCreateItem() {
        GameObject rootObj = GlobalController.Instance.gameObject;
        return rootObj.AddComponent<ShareScreenshotsBehaviour>();
    }
}

/// <summary>
/// 截面管理类。
/// </summary>
public class ShareScreenshotsBehaviour : MonoBehaviour {
    private GObject _Object = null;
    private System.Action<Texture2D> _callback;

    public ShareScreenshotsBehaviour() {

    }

    public void screenshots(GObject dObject, System.Action<Texture2D> callback) {
        _Object = dObject;
        _callback = callback;
        StartCoroutine("startScreenshots");
    }

    System.Collections.IEnumerator startScreenshots() {
        DisplayObject dObject = _Object.displayObject;
        dObject.EnterPaintingMode(1025, null);
        // Yield one frame so the painting-mode texture has been drawn before its pixels are read.
        yield return null;
        RenderTexture tex = (RenderTexture)dObject.paintingGraphics.texture.nativeTexture;
        int width = tex.width;
        int height = tex.height;
        Texture2D shareImageTexturO = new Texture2D(width, height, TextureFormat.ARGB32, false);
        // ReadPixels copies from the active render texture, so the painting texture must be made
        // active first.
        RenderTexture.active = tex;
        shareImageTexturO.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        shareImageTexturO.Apply();
        shareImageTexturO.ReadPixels(new Rect(0, 0, dObject.width, dObject.height), 0, 0);

        if (_callback != null) {
            _callback(shareImageTexturO);
        } else {
            // With no callback nobody would own the texture, so it is destroyed here; with a
            // callback, the callback must free it.
            UnityEngine.Object.Destroy(shareImageTexturO);
            shareImageTexturO = null;
        }

        dObject.LeavePaintingMode(1025);
        StopCoroutine("startScreenshots");
        // Each capture adds its own component, so removing it here keeps components from piling up
        // on the root object.
        UnityEngine.Object.Destroy(this);
    }

    void OnDestroy() {
        Debug.Log("ShareScreenshotsBehaviour 释放了");
    }
}
