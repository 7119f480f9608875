/*
 * Captures the screen into a UI texture, saves it as a PNG after a storage-permission check, and
 * starts sharing the saved file. TakeScreensShoot toggles two lists of objects, waits for frames
 * to end, captures, and shows the result in screenShootDummy. Saving goes through GrantPermission:
 * the save coroutine starts only from its permission events, and it records the file path.
 * ShareScreenShoot shares that recorded path, or triggers a save first and calls itself again when
 * the save finishes. A loading overlay created for sharing is removed on resume, on disable, or
 * after a timed wait.
 */
using UnityEngine;
using System.Collections;
using System;


public class ScreenshotLogic : MonoBehaviour {

    public delegate void ScreenshotCallback();

    private const string FolderName = "CDSDPhoto";

    public UITexture screenShootDummy;
    private Texture2D screenShoot;
    private string screenshootLocation = string.Empty;

    private GameObject[] elementsToDisable;
    private GameObject[] elementsToEnable;

    /// <summary>
    /// This is the callback handed to the permission-driven save. Both permission handlers pass it
    /// on, and the parameterless SaveScreenshot clears it.
    /// </summary>
    private ScreenshotLogic.ScreenshotCallback lastCallback;

    //loading a Share-Window
    public GameObject prefabLoading;
    /// <summary>
    /// This is the loading overlay instance created under the UI root while sharing. OnDisable,
    /// application resume or DestroyDummyCoroutine destroys it.
    /// </summary>
    private GameObject prefabLoadingDummy;


    public void TakeScreensShoot(GameObject[] elementsToDisable, GameObject[] elementsToEnable, ScreenshotCallback screenshotCallback) {

        this.elementsToDisable = elementsToDisable;
        this.elementsToEnable = elementsToEnable;

        // Capture runs as a coroutine, so the callback fires some frames after this method
        // returns.
        StartCoroutine(TakeScreenshotCoroutine(screenshotCallback));

    }

    void OnEnable()
    {
        GrantPermission.OnPermissionRequest += OnPermissionRequest;
        GrantPermission.OnPermissionCheckGranted += OnPermissionCheckGranted;
    }

    void OnDisable()
    {
        GrantPermission.OnPermissionRequest -= OnPermissionRequest;
        GrantPermission.OnPermissionCheckGranted -= OnPermissionCheckGranted;

        if (prefabLoadingDummy)
        {
            Destroy(prefabLoadingDummy);
        }
    }

    public void SaveScreenshot()
    {
        lastCallback = null;
        // Nothing is written here. SavePhotoIntoGallery starts only when GrantPermission raises
        // one of the two permission events with a granted state for this permission. If permission
        // is refused, no file is saved and the callback never runs.
        GrantPermission.instance.IsPermisoAccepted(ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE);
    }

    public void SaveScreenshot(ScreenshotCallback screenshotCallback)
    {
        lastCallback = screenshotCallback;
        GrantPermission.instance.IsPermisoAccepted(ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE);

    }

    public void ResetElements()
    {
        SetActiveElements(true);
    }

    /// <summary>
    /// Passing false hides elementsToDisable and shows elementsToEnable, and passing true does the
    /// reverse. A null array is skipped.
    /// </summary>
    private void SetActiveElements(bool active)
    {
        if (elementsToEnable != null)
        {
            foreach (GameObject gObject in elementsToEnable)
            {
                gObject.gameObject.SetActive(!active);
            }
        }

        if (elementsToDisable != null)
        {
            foreach (GameObject gObject in elementsToDisable)
            {
                gObject.gameObject.SetActive(active);
            }
        }
    }

    private IEnumerator TakeScreenshotCoroutine(ScreenshotCallback onTokenScreenshotCallback)
    {

        SetActiveElements(false);

        // Waiting for the end of the frame lets the toggled objects render before anything is
        // read. The state is applied a second time after one frame.
        yield return new WaitForEndOfFrame();

        SetActiveElements(false);

        yield return new WaitForEndOfFrame();

        // Objects stay in their capture state after this coroutine ends. ResetElements restores
        // them.
        screenShoot = ImageHelper.GetScreenshotAsTexture();
        // A new capture is not saved yet, so the next share saves it instead of the last file.
        screenshootLocation = string.Empty;
        screenShootDummy.mainTexture = screenShoot;
        screenShootDummy.fixedAspect = true;

        yield return new WaitForEndOfFrame();

        if (onTokenScreenshotCallback != null)
        {
            onTokenScreenshotCallback.Invoke();
        }
    }

    private IEnumerator SavePhotoIntoGallery(ScreenshotCallback screenshotCallback)
    {
        yield return new WaitForEndOfFrame();

        // Screen width and height only go into the file name. The PNG bytes come from the texture
        // captured earlier.
        int width = Screen.width;
        int height = Screen.height;

        // enviamos al guardado
        byte[] screenshotData = screenShoot.EncodeToPNG();

        // Names follow "screen_<width>x<height>_<yyyy-MM-dd_HH-mm-ss>.png". Two saves in the same
        // second at the same size get the same name, and WriteAllBytes replaces the first file.
        string screenshotName = ScreenShotName(width, height);
        string pathToScreenshots = pathFolderName();

        // guardamos para los compartires futuros
        this.screenshootLocation = pathToScreenshots + "/" + screenshotName;

        // si no existe creamos carpeta
        if (!System.IO.Directory.Exists(pathToScreenshots))
        {
            System.IO.Directory.CreateDirectory(pathToScreenshots);
        }

        System.IO.File.WriteAllBytes(this.screenshootLocation, screenshotData);

        if (screenshotCallback != null)
        {
            screenshotCallback.Invoke();
        }

    }

    public string ScreenShotName(int width, int height)
    {
        return string.Format("screen_{0}x{1}_{2}.png", width, height, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public string pathFolderName()
    {
        // The folder path is fixed and built from FolderName under /mnt/sdcard.
        return string.Format("/mnt/sdcard/{0}", FolderName);
    }


    public void ShareScreenShoot()
    {

        // An empty location means the current capture has not been saved. The save is then
        // requested with ShareScreenShoot as its callback, so after permission is granted and the
        // file is written, this method runs again and takes the share branch.
        if (screenshootLocation.Length > 0)
        {
            string subject = "Car Driving Simulator";
            string title = Localization.Get("download_now");
            string message = Localization.Get("download_now")+"\n Android: https://play.google.com/store/apps/details?id=com.example.cars\n iOS: https://itunes.apple.com/us/app/id0000000000";

            StartCoroutine(ShareImageCoroutine(screenshootLocation, subject, title, message));
            // Started alongside the share, this removes the overlay after 3 seconds if it is still
            // there.
            StartCoroutine(DestroyDummyCoroutine());
            return;
        }

        SaveScreenshot(ShareScreenShoot);
    }

    IEnumerator ShareImageCoroutine(string imageFileName, string subject, string title, string message)
    {
        if (prefabLoading != null)
        {
            // The overlay is added first, and one frame passes so it can be drawn before sharing
            // begins.
            prefabLoadingDummy = NGUITools.AddChild(UIRootController.currentUIRoot, prefabLoading);
        }

        yield return new WaitForEndOfFrame();

        ShareImage(imageFileName, title, subject, message);
    }


    void ShareImage(string imageFileName, string subject, string title, string message)
    {
    }

    /// <summary>
    /// On resume, the overlay is destroyed at once. On pause, a timed removal is scheduled instead.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            if (prefabLoadingDummy)
            {
                Destroy(prefabLoadingDummy);
            }
        }
        else
        {
            StartCoroutine(DestroyDummyCoroutine());
        }
    }

    IEnumerator DestroyDummyCoroutine()
    {
        yield return CoroutineUtil.WaitForUnscaledSeconds(3);

        if (prefabLoadingDummy)
        {
            Destroy(prefabLoadingDummy);
        }
    }

    /// <summary>
    /// Both permission handlers run the same save. If both events report a granted state for one
    /// request, the file is written twice.
    /// </summary>
    void OnPermissionRequest(ANDROID_PERMISSIONS permission, bool state)
    {
        if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE)
        {
            if (state == true)
            {
                StartCoroutine(SavePhotoIntoGallery(lastCallback));
            }
        }
    }

    void OnPermissionCheckGranted(ANDROID_PERMISSIONS permission, bool state)
    {
        if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE)
        {
            if (state == true)
            {
                StartCoroutine(SavePhotoIntoGallery(lastCallback));
            }
        }
    }
}
