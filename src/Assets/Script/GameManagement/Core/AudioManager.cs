/*
 * Plays background music and sound effects through two AudioSources, using clips loaded from asset
 * bundles held by AssetBundleManager. The public play calls start coroutines that first wait until
 * AssetBundleManager exists and has finished loading; sound effects also wait until AudioLoad has
 * filled _seDic. Switching music stores _nextBGMName and raises a fade flag. Update then lowers
 * the volume each frame, stops the source at zero, restores the saved volume and plays the queued
 * track. Both volumes are kept in PlayerPrefs under the two keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    //サウンド設定で使用するキー
    public const string BGM_VOLUME_KEY = "BGM_VOLUME_KEY";
    public const string SE_VOLUME_KEY = "SE_VOLUME_KEY";

    //サウンド初期値
    public const float BGM_VOLUME_DEFULT = 0.8f;
    public const float SE_VOLUME_DEFULT = 0.8f;

    public const float BGM_FADE_SPEED_RATE_OFF = 1;
    public const float BGM_FADE_SPEED_RATE_HIGH = 0.9f;
    public const float BGM_FADE_SPEED_RATE_LOW = 0.3f;

    //次に再生してほしいBGM（音楽）
    string _nextBGMName;

    string _nextSEName;

    /// <summary>
    /// Set by FadeOutBGM and cleared by Update once the BGM volume has reached zero.
    /// </summary>
    bool _isFadeOut;

    public AudioSource AttachBGMSource;
    public AudioSource AttachSESource;
    /// <summary>
    /// Volume removed per second during a fade, except that exactly 1 removes a whole unit in one
    /// frame.
    /// </summary>
    float _bgmFadeSpeedRate = 0.9f;

    Dictionary<string, AudioClip> _seDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Maps each sound effect name to the seconds left of its last playback; Update counts these
    /// down and drops entries at zero.
    /// </summary>
    private Dictionary<string, float> isPlaySEList = new Dictionary<string, float>();

    /// <summary>
    /// Holds clips fetched by InAdvanceDownload; DelayPlayBGM removes an entry when it plays it, so
    /// each prefetch serves one playback.
    /// </summary>
    private Dictionary<string,AudioClip> InAdvanceDownloadBGM = new Dictionary<string, AudioClip>();
    void Awake()
    {
        // A second AudioManager, for example one in a newly loaded scene, destroys itself so that
        // only the first instance survives scene loads.
        if (this != SingletonMonoBehaviour<AudioManager>.Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        StartCoroutine(AudioLoad());
    }

    IEnumerator AudioLoad()
    {
        while (SingletonMonoBehaviour<AssetBundleManager>.Instance == null)
        {
            yield return null;
        }

        while (SingletonMonoBehaviour<AssetBundleManager>.Instance.isAssetBundleLoad)
        {
            yield return null;
        }

        _seDic = new Dictionary<string, AudioClip>();


        // Every asset in this bundle goes into _seDic, keyed by asset name, so sound effect names
        // passed to PlaySound_SE must match asset names.
        var AudioClipsAssetBundle = AssetBundleManager.AssetBundleData[AssetBundleManager.AssetBundleName[3]].LoadAllAssetsAsync();

        while (!AudioClipsAssetBundle.isDone)
        {
            yield return null;
        }

        Object[] data = AudioClipsAssetBundle.allAssets;
        for (int i = 0; i < data.Length; i++)
        {
            _seDic[data[i].name] = (AudioClip)data[i];
        }

        // Tells ConnectingManager, when one exists, that the sound effects have finished loading.
        if(SingletonMonoBehaviour<ConnectingManager>.Instance)
            SingletonMonoBehaviour<ConnectingManager>.Instance.LoadViewEnd();
    }

    // Use this for initialization
    void Start()
    {
		AttachBGMSource.volume = PlayerPrefs.GetFloat(BGM_VOLUME_KEY, BGM_VOLUME_DEFULT);
        AttachSESource.volume = PlayerPrefs.GetFloat(SE_VOLUME_KEY, SE_VOLUME_DEFULT);
	}

    IEnumerator DelayPlaySE(string next, float delay)
    {
        while (SingletonMonoBehaviour<AssetBundleManager>.Instance == null)
        {
            yield return null;
        }

        while (SingletonMonoBehaviour<AssetBundleManager>.Instance.isAssetBundleLoad)
        {
            yield return null;
        }

        while (_seDic.Count == 0)
        {
            yield return null;
        }

        if (delay > 0f)
            yield return new WaitForSeconds(delay);

        foreach (string key in isPlaySEList.Keys)
        {
            // Skips a repeat that starts within 0.1 s of the same effect: for a 2 s clip with 1.95
            // s left, 2 - 1.95 = 0.05 ≤ 0.1, so the coroutine ends without playing.
            if (key == next && _seDic[next].length - isPlaySEList[key] <= 0.1f)
            {
                yield break;
            }
        } 
        
        isPlaySEList[next] = _seDic[next].length;
        AttachSESource.PlayOneShot(_seDic[next]);
    }

    //BGMダウンロード処理
    public IEnumerator InAdvanceDownload(string Name)
    {
        if (InAdvanceDownloadBGM.ContainsKey(Name))
            yield break;

        while (SingletonMonoBehaviour<AssetBundleManager>.Instance == null)
        {
            yield return null;
        }

        while (SingletonMonoBehaviour<AssetBundleManager>.Instance.isAssetBundleLoad)
        {
            yield return null;
        }

        var AudioAssetBundle = AssetBundleManager.AssetBundleData[AssetBundleManager.AssetBundleName[2]].LoadAssetAsync(Name);
        while (!AudioAssetBundle.isDone)
        {
            yield return null;
        }

        InAdvanceDownloadBGM.Add(Name, AudioAssetBundle.asset as AudioClip);
    }

    IEnumerator DelayPlayBGM(string Name, float fadeSpeedRate = 1)
    {
        while (SingletonMonoBehaviour<AssetBundleManager>.Instance == null)
        {
            yield return null;
        }

        while (SingletonMonoBehaviour<AssetBundleManager>.Instance.isAssetBundleLoad)
        {
            yield return null;
        }

        // Every BGM request resets the pitch to normal, undoing any earlier BGMPitchChange.
        BGMPitchChange(1);

        // With nothing playing, the track starts at once, using the prefetched clip if there is
        // one and loading it from the bundle otherwise.
        if (AttachBGMSource.isPlaying == false)
        {
            _nextBGMName = string.Empty;

            if (InAdvanceDownloadBGM.ContainsKey(Name))
            {
                AttachBGMSource.clip = InAdvanceDownloadBGM[Name];
                InAdvanceDownloadBGM.Remove(Name);
                AttachBGMSource.Play();
            }
            else
            {
                var AudioAssetBundle = AssetBundleManager.AssetBundleData[AssetBundleManager.AssetBundleName[2]].LoadAssetAsync(Name);
                while (!AudioAssetBundle.isDone)
                {
                    yield return null;
                }
                AttachBGMSource.clip = AudioAssetBundle.asset as AudioClip;
                AttachBGMSource.Play();
            }
        }
        else if (AttachBGMSource.clip.name != Name)
        {
            _nextBGMName = Name;
            FadeOutBGM(fadeSpeedRate);
        }
    }

    /// <summary>
    /// BGMを再生
    /// </summary>
    public void PlaySound_BGM(string Name, float fadeSpeedRate = 1)
    {
        StartCoroutine(DelayPlayBGM(Name, fadeSpeedRate));
    }

	/// <summary>
	/// SEを再生
	/// </summary>
    public void PlaySound_SE(string Name, float delay = 0)
    {
        StartCoroutine(DelayPlaySE(Name, delay));
    }

	/// <summary>
	/// BGMを止める
	/// </summary>
    public void StopBGM(float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH)
    {
        if (AttachBGMSource.isPlaying)
        {
            _nextBGMName = string.Empty;
            FadeOutBGM(fadeSpeedRate);
        }
    }

    /// <summary>
    /// ボリュームを下げながら止める
    /// </summary>
    public void FadeOutBGM(float fadeSpeedRate = BGM_FADE_SPEED_RATE_LOW)
    {
        _bgmFadeSpeedRate = fadeSpeedRate;
        _isFadeOut = true;
    }

    /// <summary>
    /// BGMの再生スピードを調整する
    /// </summary>
    public void BGMPitchChange(float pitch)
    {
        AttachBGMSource.pitch = pitch;
    }

	// Update is called once per frame
	void Update () 
	{
		//SE
		if (isPlaySEList.Count > 0) {
			// The keys are copied because entries are removed inside the loop, which is not
			// allowed while enumerating the dictionary itself.
			List<string> keys = new List<string> (isPlaySEList.Keys);
			for (int i = 0; i < keys.Count; i++) {
				isPlaySEList [keys [i]] -= Time.deltaTime;
				if (isPlaySEList [keys [i]] <= 0f) {
					isPlaySEList.Remove (keys [i]);
				}
			}
		}

		//BGM
        if (_isFadeOut == false)
            return;

        // With rate 0.3 a volume of 0.8 falls by 0.3 per second and reaches zero after about 2.7
        // s; with rate 1 it falls by 1 in a single frame.
        AttachBGMSource.volume -= _bgmFadeSpeedRate == 1 ? _bgmFadeSpeedRate : Time.deltaTime * _bgmFadeSpeedRate;

        if (AttachBGMSource.volume <= 0)
        {
            AttachBGMSource.Stop();
			// The fade has left the volume at zero, so the saved setting is put back before the
			// next track starts.
			AttachBGMSource.volume = PlayerPrefs.GetFloat(BGM_VOLUME_KEY, BGM_VOLUME_DEFULT);
            _isFadeOut = false;

            if (string.IsNullOrEmpty(_nextBGMName) == false)
            {
                // The source is stopped at this point, so this call plays the queued track
                // immediately instead of fading again.
                PlaySound_BGM(_nextBGMName);
            }
        }
	}

	/// <summary>
	/// BGMのボリュームを変える
	/// </summary>
	public void BGMChangeVolume(float BGMVolume)
	{
		AttachBGMSource.volume = BGMVolume;
		// Saved at once, so Start reads this value back on the next launch.
		PlayerPrefs.SetFloat(BGM_VOLUME_KEY,BGMVolume);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// SEのボリュームを変える
	/// </summary>
	public void SEChangeVolume(float SEVolume)
	{
		AttachSESource.volume = SEVolume;
		PlayerPrefs.SetFloat(SE_VOLUME_KEY,SEVolume);
		PlayerPrefs.Save();
	}
}
