/*
 * Holds the scene's PhotoInfo list and passes load, reset and daily-visit operations to each
 * entry, loading them on enable and on every auto-load signal. It also picks a random daily photo
 * different from the previous one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Photos:MonoBehaviour {

	public delegate void PhotosReloadCallBack();
	public static PhotosReloadCallBack OnPhotosReload;

	public List<PhotoInfo> photoInfos;

	public PhotoInfo dailyPhoto;

	void OnEnable() {
		PhotoInfo.OnPhotoCompleted += PhotoCompleted;
		AutoLoad.OnAutoLoadSignal += Load;
		Load();
	}

	void OnDisable() {
		PhotoInfo.OnPhotoCompleted -= PhotoCompleted;
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	private void Load () {
		foreach (PhotoInfo info in this.photoInfos) {
			info.Load();
		}
	}

	private void Save () {
		foreach (PhotoInfo info in this.photoInfos) {
			info.Save();
		}
	}

	public int PhotosCompleted() {
		return System.Array.FindAll(photoInfos.ToArray(), x => x.completed == true).Length;
	}
		
	private void PhotoCompleted(PhotoInfo photoInfo) {
		// Reloads the list entry with the completed photo's id; an id not in the list makes Find
		// return null and this throws.
		System.Array.Find(this.photoInfos.ToArray(), x => x.id == photoInfo.id).Load();
	}

	public PhotoInfo GetPhotoById(string id) {
		return System.Array.Find(this.photoInfos.ToArray(), x => x.id == id);
	}

	public PhotoInfo ChooseDailyPhoto () {
		List<PhotoInfo> notPhotosOfDailyReward = new List<PhotoInfo>();

		if (dailyPhoto != null) {
			notPhotosOfDailyReward.AddRange(System.Array.FindAll(photoInfos.ToArray(), x => x.id != dailyPhoto.id));
		} else {
			notPhotosOfDailyReward.AddRange(photoInfos);
		}

		// The int Random.Range excludes its max, so any candidate can be drawn: with five photos,
		// one of the four non-daily ones. At least one photo besides the current daily is
		// required, or indexing throws.
		dailyPhoto = notPhotosOfDailyReward[UnityEngine.Random.Range(0,notPhotosOfDailyReward.Count)];

		return dailyPhoto;
	}

	public void ReloadPhotos() {
		foreach (PhotoInfo info in this.photoInfos) {
			info.completed = false;
			info.visitToday = false;
			info.Save();
		}

		if (OnPhotosReload != null) {
			OnPhotosReload();
		}
	}

	void OnNewDay() {
		foreach (PhotoInfo photo in this.photoInfos) {
			photo.CleanVisitToday();
		}
	}
}
