/*
 * Plays background music on one looping AudioSource and sound effects on a pool of AudioSources,
 * loading clips by name from Resources under "Sound/". The nested bgm and se classes hold index
 * constants into the name and clip arrays. Init must run once before the playback, volume or mute
 * calls, because it creates the AudioSources they use. Instance finds the scene object lazily, and
 * the volume and mute setters apply one value to all sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// Order must match the bgm constants, since clip i is loaded from "Sound/" + bgm_name[i]; for
	/// example BGM_MENU = 0 loads "Sound/bgm_to_the_sky".
	/// </summary>
	private string[] bgm_name = new string[]{ 
		"bgm_to_the_sky",//ゲーム内メニュー
		"bgm_kurakira",//通常ゲーム内
		"bgm_morningcoffe",//フィーバータイム
		"bgm_happy",//ストーリー楽しい
		"bgm_luminous",//ストーリー悲しい		
		"bgm_anohi"//ストーリークリア絵画
		};

	/// <summary>
	/// Positions match the se constants, and the 17 entries equal SE_MAX; indices 2 and 4 name the
	/// same file.
	/// </summary>
	private string[] se_name = new string[]{ 
		"jingle_chime",//ゲーム開始ジングル
		"jingle_gameclear_cute",//ゲーム終了ジングル
		"jingle_soundlogo34",//ストーリー開始ジングル
		"jingle_soundlogo37",//ストーリー終了ジングル
		"jingle_soundlogo34",//ストーリーページ
		"se_decision",//決定音
		"se_cancel2",//キャンセル音
		"se_puyon",//あーん音
		"se_puyon1",//あーん音(ここにあるのは使ってないけど一応)
		"se_sit1",//ボーナスもぐら音
		"se_noise_1",//ぐしゃ2
		"se_noise_2",//ぐしゃ１
		"jingle_1up",//レベルアップジングル	
		"se_01",//表情操作ページ
		"se_pyu01",//持つ
		"se_kira2",//属性吸収
		"se_magic01",//ステータスアップ
		};

	/// <summary>
	/// BGM_MAX sizes the BGM clip array and bounds the index check in PlayBGM.
	/// </summary>
	public static class bgm{
		public static int BGM_MENU = 0;//ゲーム内メニュー
		public static int BGM_GAME = 1;//通常ゲーム内
		public static int BGM_FEVER = 2;//フィーバータイム
		public static int BGM_STORY_FUN = 3,
							BGM_STORY_SAD = 4,
							BGM_STORY_GKBR = 5,
							BGM_MAX = 6;
	}

	public static class se{
		public static int	JNG_GAME_START = 0,
								JNG_GAME_END = 1,
							JNG_STORY_TITLE = 2,
							JNG_STORY_END = 3,
							JNG_STORY_PAGE = 4,
							SE_DECISION = 5,
							SE_CANCEL = 6,
							SE_SORTING = 7,
							SE_SORTING_SUCCESS = 8,
							SE_SORTING_FAILURE = 9,
							SE_CONVEYOR_ACCESS = 10,
							SE_CONVEYOR_INERTIA = 11,
							SE_STATUS_UP = 12,
							SE_EXTRACT = 13,
							SE_EXTRACT_FLY = 14,
							SE_OPEN_ITEM = 15,
							SE_OPEN_BOOK = 16,
							SE_MAX = 17;
	}

	private AudioSource TrackBGM;
	private AudioClip[] BGM = new AudioClip[bgm.BGM_MAX];
	private AudioClip[] SE = new AudioClip[se.SE_MAX];
	/// <summary>
	/// Sources are a shared pool, not one per effect: PlaySE uses the first idle source, whatever
	/// the effect index.
	/// </summary>
	private AudioSource[] TrackSE = new AudioSource[se.SE_MAX];

	private float volume_bgm = 1;
	private float volume_se = 1;
	private float volume_voice = 1;

	private bool isMute = false;
	private bool isInit = false;

	private static SoundManager instance;

	/// <summary>
	/// Returns null when no SoundManager exists in the scene, so callers dereferencing it would
	/// throw.
	/// </summary>
	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = (SoundManager)FindObjectOfType (typeof(SoundManager));
			}
			return instance;
		}
	}

	public void OnApplicationQuit() {
		// Release reference on exit
		if( instance != null ) {
			DestroyObject( instance );
		};
		instance = null;
	}

	public void Init() {
		// The guard stops repeated calls from adding another set of AudioSources to the object.
		if(isInit) {
			return;
		}

		TrackBGM = gameObject.AddComponent<AudioSource>();
		TrackBGM.loop = true;

		for(int i = 0; i < TrackSE.Length; i++) {
			TrackSE[i] = gameObject.AddComponent<AudioSource>();
		}

		for(int i = 0; i < bgm_name.Length; i++) {
			loadBGM(i, "Sound/" + bgm_name[i]);
		}

		for(int i = 0; i < se_name.Length; i++) {
			loadSE(i, "Sound/" + se_name[i]);
		}

		isInit = true;
	}

	/// <summary>
	/// Out-of-range indices are ignored, and the clip is reloaded from Resources on every call.
	/// </summary>
	public void PlayBGM(int index) {
		if (index < 0 || bgm.BGM_MAX <= index) {
			return;
		}
		StopBGM();

		loadBGM(index, "Sound/" + bgm_name[index]);
		TrackBGM.Stop();
		TrackBGM.clip = BGM[index];
		TrackBGM.Play();
	}

	/// <summary>
	/// Returns the pool slot used, or -1 for a bad index. If slots 0 and 1 are busy, the effect
	/// plays on slot 2 and 2 is returned. If every slot is busy, nothing plays and the loop ends
	/// returning TrackSE.Length, which is 17.
	/// </summary>
	public int PlaySE(int index) {
		int track = -1;

		if (index < 0 || se.SE_MAX <= index) {
			return track;
		}

		track = 0;
		foreach (AudioSource audioSource in TrackSE) {
			if (!audioSource.isPlaying) {
				// Effect clips load on first use if Init has not loaded them.
				if (SE[index] == null) {
					loadSE(index, "Sound/" + se_name[index]);
				}
				audioSource.clip = SE[index];
				audioSource.Play();
				break;
			}
			track++;
		}

		return track;
	}

	public void StopBGM() {
		TrackBGM.Stop();
		TrackBGM.clip = null;
	}

	public void StopSE() {
		foreach (AudioSource audioSource in TrackSE) {
			audioSource.Stop();
			audioSource.clip = null;
		}
	}

	/// <summary>
	/// Compares against all three cached volumes; volume_voice is only stored, never applied to a
	/// source.
	/// </summary>
	public void SetVolume(float volume) {
		if(volume_bgm != volume || volume_se != volume || volume_voice != volume) {
			TrackBGM.volume = volume;
			foreach (AudioSource audioSource in TrackSE) {
				audioSource.volume = volume;
			}
			volume_bgm = volume;
			volume_se = volume;
			volume_voice = volume;
		}
	}

	public void SetVolumeBGM(float volume) {
		if(volume_bgm != volume) {
			volume_bgm = volume;
			TrackBGM.volume = volume;
		}
	}

	public void SetVolumeSE(float volume) {
		if(volume_se != volume) {
			volume_se = volume;
			foreach (AudioSource audioSource in TrackSE) {
				audioSource.volume = volume;
			}
		}
	}

	public void SetMute(bool isMute) {
		if(this.isMute != isMute) {
			TrackBGM.mute = isMute;
			foreach (AudioSource audioSource in TrackSE) {
				audioSource.mute = isMute;
			}
			this.isMute = isMute;
		}
	}

	public void seekBGM(float time) {
		TrackBGM.time = time;
	}
	/// <summary>
	/// track is the slot number returned by PlaySE, and it is not range-checked here.
	/// </summary>
	public void seekSE(int track, float time) {
		TrackSE[track].time = time;
	}

	public bool isPlayingBGM() {
		return TrackBGM.isPlaying;
	}
	public bool isPlayingSE(int track) {
		return TrackSE[track].isPlaying;
	}
	public float getBGMTime() {
		return TrackBGM.time;
	}
	public float getSETime(int track) {
		return TrackSE[track].time;
	}

	public void pauseBGM() {
		TrackBGM.Pause();
	}
	public void pauseSE(int track) {
		TrackSE[track].Pause();
	}

	public void restartBGM() {
		TrackBGM.Play();
	}
	public void restartSE(int track) {
		TrackSE[track].Play();
	}

	public float getBGMLength(int track) {
		return TrackBGM.clip.length;
	}

	public float getSELength(int track) {
		return TrackSE[track].clip.length;
	}

	public void loadBGM(int track, string path) {
		// The as cast leaves null in the slot when no AudioClip exists at the path.
		BGM[track] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
	}

	public void loadSE(int track, string path) {
		SE[track] = Resources.Load(path, typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// Stores a caller-supplied clip directly in the slot, bypassing Resources.
	/// </summary>
	public void loadSE(int track, AudioClip audioClip) {
		SE[track] = audioClip;
	}
}
