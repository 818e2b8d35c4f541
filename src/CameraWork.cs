/*
 * Moves the camera along chained DOTween tweens, but only when isDynamic, read once from
 * PlayerPrefs, is 1. A row focus rotates the camera and runs two paths, then calls
 * FocusBattlefield. That runs a third path, then zooms to z -10, and finally MoveBackCam eases
 * position, rotation and field of view back to a resting view. The top-down transitions tilt the
 * camera and return it the same way after a delay. The camera shake's canIPlayAnimation flag is
 * lowered while these run.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraWork : MonoBehaviour
{
  public static CameraWork Instance;
  bool rotate;
  public int isDynamic;
  public Camera cam;
  /// <summary>
  /// With the CubicBezier type, each three-element array is one path segment, made of its end point
  /// and two control points.
  /// </summary>
  public PathType pathsystem = PathType.CubicBezier;
  public Vector3[] pathval = new Vector3[3];
  public Vector3[] pathval2 = new Vector3[3];
  public Vector3[] pathval3 = new Vector3[3];
  public Vector3[] pathval4 = new Vector3[3];
  public Vector3[] pathval6 = new Vector3[3];
  public Vector3[] pathval7 = new Vector3[3];
  public Vector3[] pathval8 = new Vector3[3];
  public Vector3[] pathval9 = new Vector3[3];

  private void Start()
  {
    Instance = this;
    // A missing key gives 0, so the dynamic camera is off by default.
    isDynamic = PlayerPrefs.GetInt("isDynamic");
  }
  public IEnumerator FocusPlayerRowCards()
  {
    if (isDynamic == 1)
    {

      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      transform.DORotate(new Vector3(0, 0, 6.81f), 0.5f);
      // The flag is restored once this first path ends, while the second path started in
      // OnComplete is still running.
      yield return transform.DOPath(pathval2, 0.5f, pathsystem, PathMode.Full3D, 10).OnComplete(() =>
      {
        transform.DOPath(pathval, 0.5f, pathsystem, PathMode.Full3D, 10).OnComplete(() => FocusBattlefield());
      }).WaitForCompletion();
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;
    }
  }

  void zoomIn()
  {
    if (isDynamic == 1)
    {
      // Stopping by name first restarts the zoom instead of stacking a second copy; this only
      // works because the coroutine is started by its string name.
      StopCoroutine("ZoomIn");
      StartCoroutine("ZoomIn");
    }
  }

  IEnumerator ZoomIn()
  {
    if (isDynamic == 1)
    {

      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      yield return transform.DOMoveZ(-10, 0.5f, false).OnComplete(() => MoveBackCam()).WaitForCompletion();
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;
    }
  }
  public void FocusOpponentRowCard()
  {
    if (isDynamic == 1)
    {
      StopCoroutine("FocusOpponentRowCards");
      StartCoroutine("FocusOpponentRowCards");
    }
  }
  public void FocusPlayerRowCard()
  {
    if (isDynamic == 1)
    {
      StopCoroutine("FocusPlayerRowCards");
      StartCoroutine("FocusPlayerRowCards");
    }
  }

  public IEnumerator FocusOpponentRowCards()
  {
    if (isDynamic == 1)
    {

      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      // Mirrors the player focus: opposite roll, and the pathval9 then pathval8 paths.
      transform.DORotate(new Vector3(0, 0, -6.81f), 0.5f);
      yield return transform.DOPath(pathval9, 0.5f, pathsystem, PathMode.Full3D, 10).OnComplete(() =>
      {
        transform.DOPath(pathval8, 0.5f, pathsystem, PathMode.Full3D, 10).OnComplete(() => FocusBattlefield());
      }).WaitForCompletion();
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;

    }
  }
  void FocusBattlefield()
  {
    if (isDynamic == 1)
    {
      StopCoroutine("FocusBattlefields");
      StartCoroutine("FocusBattlefields");
    }
  }

  IEnumerator FocusBattlefields()
  {
    if (isDynamic == 1)
    {

      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      yield return transform.DOPath(pathval3, 0.5f, pathsystem, PathMode.Full3D, 10).OnComplete(() => zoomIn()).WaitForCompletion();
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;

    }
  }
  public void MoveBackCam()
  {
    if (isDynamic == 1)
    {
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      rotate = false;
      // The resting view is position (0, 0, -15), zero rotation and a 50-degree field of view,
      // each reached over 1 second.
      transform.DOMove(new Vector3(0f, 0f, -15f), 1f);

      transform.DORotate(Vector3.zero, 1f);

      cam.DOFieldOfView(50, 1f);
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;
    }
  }
  public void TopDownTransitionPlayer()
  {
    if (isDynamic == 1)
    {
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      transform.DOMove(new Vector3(0, -2.3f, -10f), 1.5f);
      transform.DORotate(new Vector3(-13, 0, 0), 1.5f);

      // Waits 2.5 seconds, which is longer than the 1.5-second tweens, before returning the
      // camera.
      Invoke("MoveBackCam", 2.5f);
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;
    }
  }
  public void TopDownTransitionEnemy()
  {
    if (isDynamic == 1)
    {

      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = false;
      transform.DOMove(new Vector3(0, -1, -10f), 1.5f);
      transform.DORotate(new Vector3(-13, 0, 0), 1.5f);
      Invoke("MoveBackCam", 2.5f);
      VfxHandlerScript.Instance.cameraShake.canIPlayAnimation = true;
    }
  }
}
