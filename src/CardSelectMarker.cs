/*
 * A component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class CardSelectMarker : MonoBehaviour
{
  void Start()
  {
  }

  void Update()
  {

  }
}
