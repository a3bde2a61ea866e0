/*
 * Switches a Player that enters this trigger to its happy animation; other colliders are ignored.
 */
using UnityEngine;

public class MakeHappy : MonoBehaviour {

    public void OnTriggerEnter2D (Collider2D other) {
        Player player = other.GetComponent<Player> ();

        if (player == null)
            return;

        player.BeHappy();
    }
}
