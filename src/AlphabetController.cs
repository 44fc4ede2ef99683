/*
 * Spawns letter sprites at this object's position on a repeating timer, choosing the current
 * word's next needed letter about 35% of the time and a random letter otherwise.
 * StartSpawningAlphabets sets the interval from difficulty and sets the start flag, while Update
 * stops spawning once the game is over, which also clears start and clickDifference.
 */
using UnityEngine;

public class AlphabetController : MonoBehaviour {

	public Transform spawnObject;

	public float spawnDelay = 1e-07f;

	private float min = 0.75f;
	private float max = 1.75f;

	void Update(){

		// This check runs every frame, so after game over the stop call repeats each frame.
		if (GameManager.instance.gameOver) {
			StopSpawningAlphabets ();
		}
	}

	public void StartSpawningAlphabets(){
		SetMinMax ();
		// The delay is drawn once per start, so each spawn in a round uses the same interval; Hard
		// gives 0.45 to 1.15 seconds.
		spawnDelay = Random.Range (min, max);

		InvokeRepeating ("SpawnAlphabetsRandomly", spawnDelay, spawnDelay);

		GameManager.instance.start = true;
	}

	public void StopSpawningAlphabets(){
		CancelInvoke ();

		GameManager.instance.start = false;
		GameManager.instance.clickDifference = 0f;
	}

	private void SpawnAlphabetsRandomly(){

		Transform alphabetSprite = Instantiate (spawnObject, transform.position, Quaternion.identity);

		AssignRandomAlphabet (alphabetSprite);
	}

	private void AssignRandomAlphabet(Transform sprite){

		int alphabetIndex = 0;
		string currentWord = WordManager.instance.currentWord;
		SpriteRenderer spriteRenderer = sprite.GetComponent<SpriteRenderer> ();

		float randomNum = Random.Range (0.0f, 1.0f);
		float threshold = 0.35f;

		if (randomNum < threshold) {
			//required alphabet at 35%
			alphabetIndex = GetRequiredAlphabetIndex (currentWord);

		}else{
			//rest 65%
			alphabetIndex = GetRandomAlphabetIndex ();
		}

		// backgroundSprites needs at least 26 entries, since the random branch can return 25.
		spriteRenderer.sprite = WordManager.instance.backgroundSprites [alphabetIndex];
	}

	private int GetRequiredAlphabetIndex(string word){

		int[] alphabetsIndex = new int[6];

		for (int i = 0; i < alphabetsIndex.Length; i++) {
			//takes char value of all word alphabets
			alphabetsIndex [i] = word [i] - 'a';
		}

		//takes the alphabet at the required alphabet count
		int requiredAlphabetIndex = word[WordManager.instance.alphabetCount] - 'a';

		// A lowercase 'c' at alphabetCount gives index 2.
		return requiredAlphabetIndex;
	}

	private int GetRandomAlphabetIndex(){
		return Random.Range (0, 26); //26 alphabets
	}

	private void SetMinMax(){

		GameManager.Difficulty diffChoice = GameManager.instance.dificulty;

		// Other difficulties keep whatever min and max already hold.
		if (diffChoice == GameManager.Difficulty.Normal) {
			min = 0.50f;
			max = 1.45f;
		} else if (diffChoice == GameManager.Difficulty.Hard) {
			min = 0.45f;
			max = 1.15f;
		}
	}

}
