/*
 * Plain container for one level's stored fields; Locked uses GameManager.YES and NO, and times are
 * TimeSpans.
 */
using System;
using UnityEngine;

public class LevelData {
    public LevelData () {
    }

    public string Name { get; set;}
    public string DisplayName { get; set; }
    public TimeSpan Par { get; set; }
    public TimeSpan Best { get; set; }
	public int Locked { get; set; }
	public int Points { get; set; }
    public string NextLevel {get; set; }
}
