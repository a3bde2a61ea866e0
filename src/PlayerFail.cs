/*
 * Plays a randomly chosen failure animation when the scene starts. Once FinishedDying is called,
 * it clears that animation and reloads the current level after two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerFail : MonoBehaviour {
	
	/// <summary>
	/// With a single entry, GetFailType always returns ShouldFailBasic.
	/// </summary>
	private string [] _deathTypes = new string [] {"ShouldFailBasic"};
    private Animator _animator;
    private string _currentFail;
    
    private System.Random rnd = new System.Random();

	public void Awake () {
        _animator = GetComponent<Animator> ();
	}

    public void Start () {
        _currentFail = GetFailType ();
        _animator.SetBool (_currentFail, true);
    }
    
    public void FinishedDying () {
        if(_currentFail != null)
            _animator.SetBool (_currentFail, false);
        
        StartCoroutine (FinishedDyingCo ());
    }

    public IEnumerator FinishedDyingCo () {
        yield return new WaitForSeconds (2);

        GameManager.Instance.ReloadCurrentLevel ();

        yield return null;
    }

    protected string GetFailType () {
        int rand = GetRandomInt (0, _deathTypes.Length);
        return _deathTypes [rand];
    }

	protected int GetRandomInt(int min, int max) {
        // System.Random.Next excludes max, so the index stays within the array.
        return rnd.Next (min, max);
    }
}
