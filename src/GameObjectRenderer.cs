/*
 * Renders a GameObject into a Texture2D through a dedicated orthographic camera, handling one
 * request at a time. The constructor builds a root at x = -200 holding the camera and a
 * ScreenSpaceCamera canvas, creates the default 1200x627 render texture, and holds the queue for
 * one frame. AddRenderToQueue stores a RenderConf, and StartQueue dequeues the next one whenever
 * the _renderInProgress gate is free. RenderPrep places the object and configures the camera, then
 * RenderGameObjectRoutine reads pixels at end of frame and hands the texture to Outro. After that
 * it destroys the marked objects, reopens the gate and starts the next request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectRenderer {
    float position;
    /// <summary>
    /// Objects keyed by name. RenderPrep renders a cached object in place of ToRender whenever the
    /// names match.
    /// </summary>
    Dictionary<string, GameObject> _cache;
    Queue<RenderConf> _renderQueue;
    /// <summary>
    /// One render texture per pixel size, keyed by width and height and reused by every later
    /// render of that size.
    /// </summary>
    Dictionary<Vector2, RenderTexture> _renderTextures;

    GameObject _rootObj;
    Camera _camera;
    GameObject _canvas;

    /// <summary>
    /// Gate for the queue, true while a render or the startup wait is running. StartQueue does
    /// nothing while it is set, and only WaitToStart and the end of RenderGameObjectRoutine clear
    /// it.
    /// </summary>
    bool _renderInProgress;

    const float RENDER_OFFSET = -200f;
    const int DEFAULT_RT_WIDTH = 1200;
    const int DEFAULT_RT_HEIGHT = 627;
    readonly Color DEFAULT_CAMERA_BG_COLOR = Color.white;
    /// <summary>
    /// Half the visible height in world units, so the camera sees 13.8 units vertically whatever
    /// the image size.
    /// </summary>
    const float DEFAULT_CAMERA_ORTHO_SIZE = 6.9f;


    public GameObjectRenderer() {
        _cache = new Dictionary<string, GameObject>();
        _renderQueue = new Queue<RenderConf>();
        _renderTextures = new Dictionary<Vector2, RenderTexture>();
        SetUp();
    }

    void SetUp() {
        // Create root
        _rootObj = new GameObject("Screenshot Root");
        // Coroutines need a MonoBehaviour host. This empty component lives on the root, so
        // destroying the root also stops any render that is in progress.
        _rootObj.AddComponent<MonoBehaviourWrapper>();
        _rootObj.transform.position = new Vector3(RENDER_OFFSET, 0f, 0f);

        // Generate render textures
        Vector2 rtSiz = new Vector2(DEFAULT_RT_WIDTH, DEFAULT_RT_HEIGHT);
        GetOrGenRenderTexture(rtSiz);

        // Generate camera
        _camera = GenerateCamera();

        // Generate canvas
        _canvas = GenerateCanvasObj(_rootObj, _camera);

        // Run a bit of a wait for end of frame stuff
        _rootObj.GetComponent<MonoBehaviour>().StartCoroutine(WaitToStart());
    }

    /// <summary>
    /// Sets the gate before the first frame ends, so requests added during that frame are only
    /// queued; StartQueue then picks up the first of them.
    /// </summary>
    IEnumerator WaitToStart() {
        _renderInProgress = true;
        yield return new WaitForEndOfFrame();
        _renderInProgress = false;
        StartQueue();
    }

    /// <summary>
    /// RenderConf is a struct, so the queue holds a copy, and changing the caller's value
    /// afterwards does not affect this request.
    /// </summary>
    public void AddRenderToQueue(RenderConf configuration) {
        _renderQueue.Enqueue(configuration);
        if (!_renderInProgress) {
            StartQueue();
        }
    }

    void StartQueue() {
        if (_renderInProgress) return;

        // An empty queue leaves the gate clear, so the next AddRenderToQueue call starts its
        // render at once.
        if (_renderQueue.Count > 0) {
            _renderInProgress = true;
            RenderPrep(_renderQueue.Dequeue());
        }
    }

    // Gets a render texture of the given size, generates one if needed
    RenderTexture GetOrGenRenderTexture(Vector2 size) {
        // Vector2 keys compare by value, so requests with the same width and height share one
        // texture; the 24 is the depth-buffer bit count.
        if (!_renderTextures.ContainsKey(size)) {
            RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, 24);
            rt.Create();
            _renderTextures.Add(size, rt);
        }
        return _renderTextures[size];
    }

    
    // Generate a default camera
    Camera GenerateCamera() {
        // Create camera
        GameObject cameraObj = new GameObject("Screenshot Camera");
        cameraObj.tag = "Untagged";
        // The camera is created disabled, so it draws nothing until ConfigureCamera enables it;
        // the capture itself uses an explicit Render call.
        Camera camera = cameraObj.AddComponent<Camera>();
        
        // Config camera
        camera.enabled = false;
        camera.depth = -1;
        camera.orthographic = true;
        camera.backgroundColor = DEFAULT_CAMERA_BG_COLOR;
        camera.orthographicSize = DEFAULT_CAMERA_ORTHO_SIZE;
        camera.targetTexture = GetOrGenRenderTexture(new Vector2(DEFAULT_RT_WIDTH, DEFAULT_RT_HEIGHT));
        cameraObj.transform.SetParent(_rootObj.transform, false);
        cameraObj.transform.localPosition = new Vector3(0,0,-1);
        camera.rect = new Rect(0, 0, 1, 1);

        return camera;
    }

    // Configs a camera for a render
    void ConfigureCamera(Camera cameraObj, RenderConf configuration) {
        // Set bg color
        if (configuration.BackgroundColor != null) {
            // An unset BackgroundColor restores white, so a color from an earlier request does not
            // carry over.
            cameraObj.backgroundColor = configuration.BackgroundColor.Value;
        } else {
            cameraObj.backgroundColor = DEFAULT_CAMERA_BG_COLOR;
        }

        // Do orthographic stuff
        cameraObj.orthographic = true;
        cameraObj.orthographicSize = DEFAULT_CAMERA_ORTHO_SIZE;
        // Aspect comes from the request while the visible height stays fixed, so a wider image
        // shows more of the scene sideways. For example, 1200 by 627 gives about 1.91, or roughly
        // 26.4 units across. The casts avoid integer division.
        cameraObj.aspect = ((float)configuration.Width / (float)configuration.Height);

        // The target texture is looked up by the request's own size, so the later pixel read
        // matches its dimensions.
        RenderTexture rt = GetOrGenRenderTexture(new Vector2(configuration.Width, configuration.Height));
        rt.Create();
        cameraObj.targetTexture = rt;

        cameraObj.rect = new Rect(0, 0, 1, 1);

        // Enable camera
        cameraObj.enabled = true;
    }

    // Adds the given objects to the given canvas
    void AddObjectsToCanvas(GameObject canvasObj, GameObject[] objects) {
        foreach (GameObject overlayObj in objects) {
            // Parenting with worldPositionStays false and zero offsets makes each overlay's
            // rectangle match its anchors inside the canvas. Every overlay needs a RectTransform,
            // or GetComponent returns null and this throws.
            overlayObj.transform.SetParent(canvasObj.transform, false);
            overlayObj.transform.localScale = new Vector3(1f, 1f, 1f);
            overlayObj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            overlayObj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
    }

    // Extra config for render then start the actual render coroutine
    void RenderPrep(RenderConf configuration) {
        // The lookup uses the name of ToRender. A cached object is rendered in its place, and the
        // clone setting does not apply to it.
        bool cacheContains = CacheContainsObjWithName(configuration.ToRender.name);
        GameObject rendered;
        if (cacheContains) {
            Debug.Log("[GameObjectRenderer] Cached object detected! Using that...");
            rendered = _cache[configuration.ToRender.name];
            if (_cache[configuration.ToRender.name] == null) {
                Debug.Break();
            }
        } else {
            // Without cloning, the caller's own object is moved, reparented and possibly destroyed
            // after the render.
            rendered = configuration.CloneMainObject ? GameObject.Instantiate(configuration.ToRender) : configuration.ToRender;
            rendered.SetActive(true);
        }

        rendered.SetActive(true);

        Bounds logoBounds = GetAggragateBounds(rendered);

        bool isUiObject = configuration.IsObjectUIElement;
        List<GameObject> rendering = new List<GameObject>();
        // Overlays go on the canvas, which draws through the screenshot camera, so they are
        // captured in the same image.
        if (configuration.OverlayObjs != null) {
            foreach (GameObject overlay in configuration.OverlayObjs) {
                rendering.Add(configuration.CloneOverlayObjects ? GameObject.Instantiate(overlay) : overlay);
            }
            AddObjectsToCanvas(_canvas, rendering.ToArray());
        }

        ConfigureCamera(_camera, configuration);

        if (isUiObject) {
            Debug.Log("[GameObjectRenderer] Game object to be rendered is a UI object!");
            // UI objects go under the canvas so that their CanvasRenderers are drawn by the
            // screenshot camera.
            Vector3 tempPos = rendered.transform.position;
            rendered.transform.SetParent(_canvas.transform, false);
            rendered.transform.position = tempPos;
        } else {
            rendered.transform.SetParent(_rootObj.transform, false);

            // Only MonoBehaviours on the top object are disabled, which stops their per-frame
            // callbacks; components on children keep running.
            MonoBehaviour[] scripts = rendered.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts) {
                script.enabled = false;
            }
        }

        rendered.transform.localPosition = new Vector3(0, 0, 0);
        // Only the top object's layer changes; its children keep their own layers.
        rendered.layer = 5; // UI Layer
        if (configuration.PositionOffset != null) {
            // The offset is added to the zeroed local position, while Scale replaces the local
            // scale rather than multiplying it.
            rendered.transform.localPosition += configuration.PositionOffset.Value;
        }
        if (configuration.Scale != null) {
            rendered.transform.localScale = configuration.Scale.Value;
        }

        List<GameObject> toClean = new List<GameObject>();
        // A clone is always destroyed after the render; an original object is destroyed only when
        // its CleanUp flag is set.
        if (configuration.CloneMainObject || configuration.CleanUpMainObject) { toClean.Add(rendered); }
        if (configuration.CloneOverlayObjects || configuration.CleanUpOverlayObjects) { toClean.AddRange(rendering); }

        // The width and height passed here match the target texture, because ConfigureCamera
        // picked that texture by the same size.
        _rootObj.GetComponent<MonoBehaviour>().StartCoroutine(RenderGameObjectRoutine(_camera, _rootObj, configuration.Width, configuration.Height, configuration.Outro, toClean));
        
    }

    public IEnumerator RenderGameObjectRoutine(Camera cameraObj, GameObject rootObj, int width, int height, Action<Texture2D> outro, List<GameObject> toClean) {
        // The capture happens at end of frame, after the scene has rendered.
        yield return new WaitForEndOfFrame();

        // Create Texture
        RenderTexture currentRT = RenderTexture.active;
        // ReadPixels copies from RenderTexture.active, so the camera's target is made active for
        // the read and the previous texture is restored afterwards.
        RenderTexture.active = cameraObj.targetTexture;
        cameraObj.Render();
        // RGB24 keeps no alpha channel, and the false turns off mipmaps. A new texture is made for
        // every render and is handed to the Outro callback.
        Texture2D image = new Texture2D(width, height, TextureFormat.RGB24, false);
        
        image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        image.Apply();
        RenderTexture.active = currentRT;

        // Callback
        outro(image);

        // Reached only if Outro returns normally. If it throws, nothing is destroyed, the gate
        // stays set and queued requests never start.
        yield return new WaitForEndOfFrame();

        // Marked objects are destroyed one frame after the callback, and entries already destroyed
        // elsewhere are skipped by the null check.
        foreach (GameObject nuke in toClean) {
            if (nuke != null) { GameObject.Destroy(nuke); }
        }
        _renderInProgress = false;
        StartQueue();
    }

    GameObject GenerateCanvasObj(GameObject rootObj, Camera cameraObj) {
        // The render mode ends as ScreenSpaceCamera with the screenshot camera as worldCamera, so
        // children of this canvas are drawn into that camera's render texture.
        GameObject overlayObj = new GameObject("ScreenshotOverlay", new Type[] { typeof(Canvas) });
        overlayObj.transform.SetParent(rootObj.transform, false);
        overlayObj.transform.localPosition = Vector3.zero;
        overlayObj.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        overlayObj.GetComponent<Canvas>().worldCamera = cameraObj;
        overlayObj.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        overlayObj.GetComponent<Canvas>().sortingLayerName = "Default";

        return overlayObj;
    }

    public void ClearAllCachedObjects() {
        foreach (GameObject obj in _cache.Values) {
            GameObject.Destroy(obj);
        }
        _cache.Clear();
    }

    public bool CacheContainsObjWithName(string objName) {
        return _cache.ContainsKey(objName);
    }

    /// <summary>
    /// Looks up the cache by the argument's name and destroys the object stored under that name,
    /// which may be a different instance from the argument.
    /// </summary>
    public void RemoveCachedObject(GameObject toRemove) {
        if (_cache.ContainsKey(toRemove.name)) {
            GameObject.Destroy(_cache[toRemove.name]);
            _cache.Remove(toRemove.name);
        } else {
            Debug.LogWarning("[GameObjectRenderer] Trying to remove an object (" + toRemove.name + ") that has not yet been cached");
        }
    }

    void CacheObject(GameObject toCache, string key = "") {
        // An empty key falls back to the object's name. A duplicate key keeps the first entry and
        // only logs a warning.
        string keyToUse = key == String.Empty ? toCache.name : key;
        if (!_cache.ContainsKey(keyToUse)) {
            _cache[keyToUse] = toCache;
        } else {
            Debug.LogWarning("[GameObjectRenderer] Trying to add an object (" + keyToUse + ") that is already in the cache!");
        }
    }

    // Figures out the aggregate bounds of the given game object
    public static Bounds GetAggragateBounds(GameObject toFigureOut) {
        // A default Bounds is centered at the origin with zero size, so the result always contains
        // the world origin too. GetComponentsInChildren includes the object itself and, with true,
        // inactive children.
        Bounds aggBounds = new Bounds();
        if (toFigureOut.GetComponent<Renderer>() != null) {
            aggBounds.Encapsulate(toFigureOut.GetComponent<Renderer>().bounds);
        }
        Renderer[] boundies = toFigureOut.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer boundRender in boundies) {
           aggBounds.Encapsulate(boundRender.bounds);
        }
        return aggBounds;
    }

    private class MonoBehaviourWrapper : MonoBehaviour { }
}

/// <summary>
/// default(RenderConf) leaves both clone flags false, so the caller's objects are used directly;
/// the four-argument constructor sets both to true.
/// </summary>
public struct RenderConf {
    public GameObject ToRender { get; set; } // GO to render
    public int Width { get; set; } // Width of the rendered image
    public int Height { get; set; } // Height of the rendered image
    public Action<Texture2D> Outro { get; set; } // Method to run when we're done rendering

    public Vector3? PositionOffset { get; set; } // Can be null
    public Vector3? Scale { get; set; } // Can be null
    public Color? BackgroundColor { get; set; } // Can be null

    public GameObject[] OverlayObjs { get; set; }
    public bool CloneMainObject { get; set; }
    public bool CloneOverlayObjects { get; set; }
    public bool CleanUpOverlayObjects { get; set; }
    public bool CleanUpMainObject { get; set; }

    public bool IsObjectUIElement {
        get {
            // True when a CanvasRenderer is on ToRender or on any active descendant, since
            // GetComponentsInChildren without true skips inactive children. ToRender must be set,
            // or this throws.
            return ToRender.GetComponent<CanvasRenderer>() != null || ToRender.GetComponentsInChildren<CanvasRenderer>().Length > 0;
        }
    }


    /// <summary>
    /// Defaults clone the main object and the overlays, so the originals stay where they are.
    /// </summary>
    public RenderConf(GameObject toRender, int width, int height, Action<Texture2D> outro) : this() {
        ToRender = toRender;
        Width = width;
        Height = height;
        Outro = outro;
        CloneMainObject = true;
        CloneOverlayObjects = true;
        PositionOffset = null;
        Scale = null;
        BackgroundColor = null;
        OverlayObjs = null;
        CleanUpOverlayObjects = false;
        CleanUpMainObject = false;
    }
}
