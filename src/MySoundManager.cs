/*
 * Keeps one effects source and one music source, each on its own GameObject that survives scene
 * loads, behind a singleton created in the static constructor. Initialization must run once before
 * any playback: it reads the saved volume, turns both switches on and loads the clips into a
 * dictionary keyed by Audio_ID. Playing a sound swaps the clip on the single matching source, so a
 * new effect cuts off the one playing. The switches mute the sources rather than stopping them,
 * and the play methods check the switches before playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MySoundManager {

	/// <summary>
	/// readonly still allows the assignment made in the static constructor.
	/// </summary>
	private static readonly MySoundManager _instance = null;

	private bool switch_yinxiao;
	private bool switch_yinyue;
	private float sound_volue;

	/// <summary>
	/// Filled with Add, so a second Initialization call throws on the duplicate keys.
	/// </summary>
	private Dictionary<GlobleValue.Audio_ID, AudioClip> sounds_dict = new Dictionary<GlobleValue.Audio_ID, AudioClip>();
	GameObject _yinyue_object;
	GameObject _yinxiao_object;
	private MySoundManager(){}

	//所有的将游戏物体绑在游戏管理中
	static MySoundManager(){
		// Runs once, before Instance is first read, creating the two objects in whatever scene is
		// loaded at that moment.
		_instance = new MySoundManager();
		//音乐
		_instance._yinyue_object = new GameObject ("__YinYue__");
		_instance._yinyue_object.AddComponent<AudioSource> ();
		GameObject.DontDestroyOnLoad (_instance._yinyue_object);
		//音效
		_instance._yinxiao_object = new GameObject ("__YinXiao__");
		_instance._yinxiao_object.AddComponent<AudioSource> ();
		GameObject.DontDestroyOnLoad (_instance._yinxiao_object);
	}
	public static MySoundManager Instance{
		get{
			return _instance;
		}
	}

	//需要的时候进行初始化
	//音频资源的初始化，放在资源管理器中
	public void Initialization(){
		// Falls back to volume 1 when no value is saved.
		sound_volue = PlayerPrefs.GetFloat("volume", 1);
		switch_yinxiao = true;
		switch_yinyue = true;

		//音效的初始化，将资源包的产量采用字典进行存储,加入到一个字典中
		AudioClip cur_audio = Resources.Load<AudioClip>("sound/click");//按钮的点击
		// A missing resource loads as null, but the key is still added, so later ContainsKey
		// checks report it as known.
		sounds_dict.Add(GlobleValue.Audio_ID.Button_Click ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/birth");//角色的出生
		sounds_dict.Add(GlobleValue.Audio_ID.Prop_Brith ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/coin");//金币
		sounds_dict.Add(GlobleValue.Audio_ID.Prop_Coin ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/daoju");//道具，爆炸
		sounds_dict.Add(GlobleValue.Audio_ID.Prop_Other ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/jump");//小人的坐下
		sounds_dict.Add(GlobleValue.Audio_ID.Player_Jump ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/ComboPoint");//中心点的声音
		sounds_dict.Add(GlobleValue.Audio_ID.Player_JumpCenter ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/jumpfail");//落水的效果
		sounds_dict.Add(GlobleValue.Audio_ID.Jump_Fail ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/riser");//蓄力的声音
		sounds_dict.Add(GlobleValue.Audio_ID.Player_Ready ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/fuhuo");//复活的effect
		sounds_dict.Add(GlobleValue.Audio_ID.Player_FuHuo ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/win");//结束的声效
		sounds_dict.Add(GlobleValue.Audio_ID.Game_Over ,cur_audio);
		//音乐的初始化
		cur_audio = Resources.Load<AudioClip>("sound/BG_menu");
		sounds_dict.Add(GlobleValue.Audio_ID.BG_Menu ,cur_audio);
		cur_audio = Resources.Load<AudioClip>("sound/BG_battle");
		sounds_dict.Add(GlobleValue.Audio_ID.BG_battle ,cur_audio);
	}

	//修改音乐的开关
	public bool switchYinYue(){
		switch_yinyue = !switch_yinyue;
		AudioSource cur_audio = this._yinyue_object.GetComponent<AudioSource>();
		// Muting leaves the clip playing silently, so switching back makes it audible again; the
		// new state is returned.
		cur_audio.mute = !switch_yinyue;
		return switch_yinyue;
	}
	//修改音效的开关
	public bool switchYinXiao(){
		switch_yinxiao = !switch_yinxiao;
		AudioSource cur_audio = this._yinxiao_object.GetComponent<AudioSource>();
		cur_audio.mute = !switch_yinxiao;
		return switch_yinxiao;
	}
	//声效的播放
	public bool playYinXiao( GlobleValue.Audio_ID cur_id , bool isloop = false ){
		// When effects are off, nothing plays, but the return value still says whether the ID is
		// registered.
		if (switch_yinxiao) {
			AudioSource cur_audio = this._yinxiao_object.GetComponent<AudioSource>();
			if(sounds_dict.ContainsKey(cur_id)){
				// There is a single effects source, so this replaces any effect that is playing.
				cur_audio.clip = sounds_dict[cur_id];
				cur_audio.loop = isloop;
				cur_audio.volume = sound_volue;
				cur_audio.Play();
			}
		}
		return sounds_dict.ContainsKey(cur_id);
	}
	//声效的停止
	public void cleanYinXiao(){
		AudioSource cur_audio = this._yinxiao_object.GetComponent<AudioSource>();
		cur_audio.Stop();
	}
	//播放界面音乐
	public bool playYinYue( GlobleValue.Audio_ID cur_id , bool isloop = true){
		if( switch_yinyue ){
			AudioSource cur_audio = this._yinyue_object.GetComponent<AudioSource>();
			if(sounds_dict.ContainsKey(cur_id)){
				cur_audio.clip = sounds_dict[cur_id];
				cur_audio.loop = isloop;
				// Lower numbers mean higher priority in Unity, so 100 ranks above the default of
				// 128.
				cur_audio.priority = 100;
				cur_audio.volume = sound_volue;
				cur_audio.Play();
			}
		}
		return sounds_dict.ContainsKey(cur_id);
	}
	//停止音乐
	public void cleanYinYue(){
		AudioSource cur_audio = this._yinyue_object.GetComponent<AudioSource>();
		cur_audio.Stop();
	}
	//返回字典中的AudioClip
	public AudioClip FindAudioClip( GlobleValue.Audio_ID cur_id ){
		if(sounds_dict.ContainsKey(cur_id)){
			return sounds_dict[cur_id];
		}
		// Unknown IDs give null; ControlPanel checks for this before playing.
		return null;
	}
	//返回音效的音频组件
	public AudioSource getYinXiaoAudioSource(){
		// player.ShowGameOver uses this to stop the charge sound and reset its pitch.
		return _yinxiao_object.GetComponent<AudioSource>();
	}

}
