/*
 * Picks one entry of levelMusic as the active track and offers play, pause, volume and swap
 * operations on it. With useDayTime the index is the level manager's dayTime, otherwise 0, so
 * levelMusic needs an entry for each value dayTime can take.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	private LevelManager theLevelManager;

	public AudioSource[] levelMusic;
	public AudioSource stingerMusic, alternativeLevelMusic;

	public bool useDayTime;
	private int activeTrack;

	void Start () {
		//LevelManager
		theLevelManager = FindObjectOfType<LevelManager>();

		//Day/Night
		if (useDayTime) {
			//DayTime
			activeTrack = theLevelManager.dayTime;
		} else {
			//Alltimes
			activeTrack = 0;
		}

		Debug.Log(activeTrack);

		//Start
		PlayLevelMusic();
	}
	
	void Update () {}

	public void PlayLevelMusic() {levelMusic[activeTrack].Play();}

	public void PauseLevelMusic() {levelMusic[activeTrack].Pause();}
	public void UnPauseLevelMusic() {levelMusic[activeTrack].UnPause();}
	public void StopLevelMusic() {levelMusic[activeTrack].Stop();}

	public void PlayStingerMusic() {stingerMusic.Play();}

	/// <summary>
	/// Replaces the array slot instead of playing anything. Later calls act on the alternative
	/// source, while the old source keeps its current state.
	/// </summary>
	public void SwitchMusics() {levelMusic[activeTrack] = alternativeLevelMusic;}

	public void SetVolumeLow() {levelMusic[activeTrack].volume = 0.4f;}
	public void SetVolumeHigh() {levelMusic[activeTrack].volume = 1f;}
}
