/*
 * Plays game sound effects through one AudioSource and pauses or resumes every AudioSource in the
 * scene. It is reachable from anywhere through a lazily created singleton.
 */
using UnityEngine;

public class MySoundManager : MonoBehaviour {

	
public AudioSource my_AudioSource;

	public AudioSource[] audiosource_array; 

	
	public AudioClip  fire_Sound;
	
	public AudioClip fire_Sound_AI;

	public AudioClip destroy_Sound;
	
	public AudioClip collision_Sound;
	
	public AudioClip  health_Sound;
	
	public AudioClip  button_Sound;
	
	public AudioClip level_complete_Sound;
	
	public AudioClip level_fail_Sound;


	
	public static MySoundManager _Instance;
	
	public static MySoundManager Instance
	{
		get
		{
			// Creating the object triggers Awake, which sets _Instance before it is returned.
			if(_Instance == null)
			{
				GameObject g = new GameObject("SoundManager");
				g.AddComponent<MySoundManager>();
			}
			
			return _Instance;
		}
	}
	
	
	void Awake()
	{
		_Instance = this;
	}

	
	
	
	public void FireSound(){
		
		my_AudioSource.PlayOneShot (fire_Sound);
		
	}

	public void FireSoundAI(){
		
		my_AudioSource.PlayOneShot (fire_Sound_AI);
		
	}

	public void DestroySound(){
		
		my_AudioSource.PlayOneShot (destroy_Sound);
		
	}
	

	public void CollisionSound(){
		
		my_AudioSource.PlayOneShot (collision_Sound);
		
	}
	

	public void HealthSound(){
		
		my_AudioSource.PlayOneShot (health_Sound);
		
	}

	/// <summary>
	/// PlayOneShot lets clips overlap instead of replacing the source's current clip.
	/// </summary>
	public void ButtonSound(){
		
		my_AudioSource.PlayOneShot (button_Sound);
		
	}
	
	
	public void LevelCompleteSound(){

		// The search also finds my_AudioSource, so it is paused too and then restarted with Play
		// before the result clip plays on top.
		audiosource_array = FindObjectsOfType<AudioSource>();



		for (int i =0; i < audiosource_array.Length ; i++) 
		{

			audiosource_array[i].Pause();
			
		}

		my_AudioSource.Play ();
		my_AudioSource.PlayOneShot (level_complete_Sound);
		
	}
	
	public void LevelFailSound(){
		
		audiosource_array = FindObjectsOfType<AudioSource>();

		
		
		for (int i =0; i < audiosource_array.Length ; i++) 
		{
			
			audiosource_array[i].Pause();
			
		}


		my_AudioSource.Play ();
		my_AudioSource.PlayOneShot (level_fail_Sound);
		
	}
	

	public void PauseGameSound(){
		
		my_AudioSource.Pause ();

		
		audiosource_array = FindObjectsOfType<AudioSource>();


		
		for (int i =0; i < audiosource_array.Length ; i++) 
		{

			audiosource_array[i].Pause();


		}
		
		
	}
	

	/// <summary>
	/// Resumes only the sources collected by the last PauseGameSound or level-result call, so it
	/// must follow one of them; sources created since then are left alone.
	/// </summary>
	public void UnPauseGameSound(){
		
		my_AudioSource.UnPause ();




		
		
		for (int i =0; i < audiosource_array.Length ; i++) 
		{
			
			audiosource_array[i].UnPause();
			
		}

	}


	}
