/*
 * When the object tagged Player enters this 2D trigger, stops the camera following, marks the
 * player as dying and restarts the level after a half-second pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Remover : MonoBehaviour
{
  Player player;
  public CameraController Camera { get; private set; }

  public void Awake() 
  {
    // Needs an object tagged Player with a Player component when Awake runs.
    player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    Camera = FindObjectOfType<CameraController>();
  }

  // Start is called before the first frame update
  public void Start()
  {
  }

  public void OnTriggerEnter2D(Collider2D col)
  {
    if (col.gameObject.tag == "Player")
    {
      Camera.IsFollowing = false;
      player.IsDying     = true;
      StartCoroutine(ReloadLevelWithPauseCo());
    }
  }

  IEnumerator ReloadLevelWithPauseCo()
  {
    // Measured in scaled game time.
    yield return new WaitForSeconds(0.5f);
    LevelManager.Instance.RestartLevel();
    yield return null;
  }
}
