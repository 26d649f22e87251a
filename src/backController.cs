/*
 * Scrolls layered background objects left, with behaviour chosen by the object's tag. Tiles tagged
 * back2, sea and back3 use shared static speeds and jump forward by twice limitDistance once they
 * pass -limitDistance. Clouds and waves wrap to the right at a new random height. Layers move only
 * while player.isRunMiddle and backisrunning are both true. The back3 object also feeds
 * RunDistance, which player turns into the score.
 */
using UnityEngine;

public class backController : MonoBehaviour {

	private float speed;
	public static float back2speed;
	public static float back3speed;
	public static float seaspeed;
	public static float wavespeed;
	private float limitDistance;
	public static float RunDistance;
	public static bool backisrunning;
	
	void Start () {
	
	}
	
	private void Awake()
	{
		backisrunning = true;
		if(this.tag == "back2")
		{
			back2speed=400;
			limitDistance=1280;
		}
		if(this.tag == "sea")
		{
			seaspeed=1700;
			limitDistance=828;
		}
		if(this.tag == "back3")
		{
			RunDistance = 0;
			back3speed=950;
			limitDistance=1280;
		}
		if(this.tag == "cloud")
		{
			float x = Random.Range(-500f,500f);
			float y = Random.Range(0f,490f);
			transform.position = new Vector3(x,y);
			speed = Random.Range(50f,100f);
		}
		if(this.tag == "wave")
		{
			float x = Random.Range(-318f,318f);
			float y = Random.Range(-470f,-318f);
			transform.position = new Vector3(x,y);
			wavespeed=Random.Range(2000f,2200f);
		}


	}
	
	void Update () {


		if(this.tag == "back3")
		{
			// This adds half of back3's travel, and it runs even before scrolling starts: at speed
			// 950 it is 475 per second, about 5.9 m of score.
			RunDistance += (Time.deltaTime * back3speed/2);
		}
		//back
		if(this.tag == "back2"||this.tag=="sea"||this.tag=="back3")
		{
			if(player.isRunMiddle&&backisrunning){
				// For back2 with a limit of 1280, a tile at x -1280 or less moves by 2560, to
				// 1280.
				if(transform.position.x <= -limitDistance)
				{
					transform.position += new Vector3(limitDistance*2,0);
				}
				if(this.tag=="back2")
				{
					speed=back2speed;
				}
				else if(this.tag=="back3")
				{
					speed=back3speed;
				}
				else if(this.tag=="sea")
				{
					speed=seaspeed;
				}
				transform.Translate(Vector3.left * Time.deltaTime * speed );
			
			}
		}
		else if(this.tag == "backstart")
		{
			if(player.isRunMiddle&&backisrunning){
				transform.Translate(Vector3.left * Time.deltaTime * 350);
				if(transform.position.x<-1200){
					gameObject.SetActive(false);
				}
			}
		}
		//cloud
		else if(this.tag=="cloud")
		{
		if(player.isRunMiddle&&backisrunning){
			transform.Translate(Vector3.left * Time.deltaTime * speed);
		}
		
		// The wrap check runs even while scrolling is stopped. Respawned clouds get a speed of 100
		// to 200, faster than the 50 to 100 chosen in Awake.
		if(transform.position.x <= -500)
		{
			float y = Random.Range(0f,490f);
			speed = Random.Range(100f,200f);
			transform.position = new Vector3(500,y);
		}	
		}
		//wave
		else if(this.tag=="wave")
		{
			if(player.isRunMiddle&&backisrunning){
				transform.Translate(Vector3.left * Time.deltaTime * wavespeed);
			}
			if(transform.position.x <= -550)
			{
				float y = Random.Range(-470f,-318f);
				transform.position = new Vector3(550,y);
			}	
		}



	}
}
