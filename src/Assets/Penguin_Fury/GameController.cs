using UnityEngine;
using System.Collections;
using System.Collections.Generic;//need this if you want to be able to use lists

/// <summary>
/// Central game state: waves, gold, upgrades and fort health. GameGUI reaches PauseGame and
/// UnpauseGame through SendMessage by name, so renaming them breaks the menu.
/// </summary>
public class GameController : MonoBehaviour {
	//Game Objects
	public GameObject mainPenguin;
	public GameObject rockSpawner;
	public GameObject penguinThrower;

	//Game Booleans
	/*State of the game*/
	private bool gameStart = false;
	private int gold = 0;
	private int score = 0;
	private bool gameOver = false;
	private bool gamePaused = false;

	private int waveNumber = 0;

	/*Enemy Spawn Variables*/
	private int enemySpawnNum;
	private float nextHeal;
	private float nextFortify;

	/*List of Enemies*/
	private List<GameObject> allEnemies; //this will store all enemies spawned on the field

	/*Penguin Thrower List Creation*/
	private List<GameObject> penguinThrowers;

	/*Variables*/
	private int goldSpawn;
	public float enemyBaseIncrease = 1.0f;
	private int healthRepair;
	public int waveWait;//amount of time after a cleared wave before the next wave
	public int goldSpawnWait; //wait time between each gold increment

	/*player*/
	private float minSpawnWait = 2.0f;
	private float maxSpawnWait = 3.5f;
	private float playerAttackSpeed = 0.8f; //seconds before hero penguin's next attack
	private float playerDmg = 5.0f;
	private float throwerAttackSpeed = 3.0f;
	private float throwerDmg = 5.0f;
	private int maxFortHealth=150;
	private int fortHealth = 150;

	/*Upgrade levels*/
	private int minionLv;
	private int heroASLv;
	private int heroADLv;
	private int minionASLv;
	private int minionADLv;
	private int fishingLv;
	private int workshopLv;
	private int enemyGoldLv;
	private int scatterShotLvl;

	/*Upgrade costs*/
	private int minionCost = 100;
	private int heroASCost = 100;
	private int heroADCost = 100;
	private int minionASCost = 100;
	private int minionADCost = 100;
	private int fishingCost = 100;
	private int workshopCost = 100;
	private int enemyGoldCost = 100;
	private int scatterShotCost = 3000;

	/*ForeAll upgrades*/
	private float enemyIncrease = 1.08f;
	private float spawnDecrease = 0.9f;

	/*Wave Iterators*/
	private int waveIteration;
	private int upgradeEveryWave = 7; //This value decreases after every enemy upgrade
	private int damageReduceLv;
	private int damageReduceCost = 100;

	/*See if game is paused*/
	private float pausedTimeTillHeal;
	private float pausedTimeTillFortify;
	private float pausedTimeTillGold;

	/*Kongregate device*/
	private bool isPad;

	/*Thrower Positions*/
	public Vector3[] throwerPositions;

	public int getWaveIteration(){
		return this.waveIteration;
	}

	/// <summary>
	/// waveNumber goes from 0 to 1, so the first wave spawns 8 enemies (waveNumber + 7). The
	/// coroutines are started by string so PauseGame can stop them by the same string.
	/// </summary>
	public void StartGame(){
		this.waveNumber++;
		gameStart = true;
		this.StartCoroutine ("SpawnSnowman");
		this.StartCoroutine ("SpawnGold");
	}

	public GameObject[] enemyTypes;

	public int GetScatterShotLvl(){
		return scatterShotLvl;
	}
	public int getScatterShotCost(){
		return scatterShotCost;
	}
	public int getDamageReduceLv(){
		return damageReduceLv;
	}
	public int getDamageReduceCost(){
		return damageReduceCost;
	}
	public int getEnemyGoldLv(){
		return enemyGoldLv;
	}
	public int getEnemyGoldCost(){
		return enemyGoldCost;
	}
	public int getMinionLv(){
		return minionLv;
	}
	public int getMinionCost(){
		return minionCost;
	}
	public int getHeroASLv(){
		return heroASLv;
	}
	public int getHeroADLv(){
		return heroADLv;
	}
	public int getMinionASLv(){
		return minionASLv;
	}
	public int getMinionADLv(){
		return minionADLv;
	}
	public int getFishingLv(){
		return fishingLv;
	}
	public int getWorkshopLv(){
		return workshopLv;
	}
	public int getHeroASCost(){
		return heroASCost;
	}
	public int getHeroADCost(){
		return heroADCost;
	}
	public int getMinionASCost(){
		return minionASCost;
	}
	public int getMinionADCost(){
		return minionADCost;
	}
	public int getFishingCost(){
		return fishingCost;
	}
	public int getWorkshopCost(){
		return workshopCost;
	}
	public float GetThrowerAttackSpeed(){
		return throwerAttackSpeed;
	}
	public float GetPlayerAttackSpeed(){
		return playerAttackSpeed;
	}
	public float GetPlayerDamage(){
		return playerDmg;
	}
	public float GetThrowerDamage(){
		return throwerDmg;
	}
	public int getFortHealth(){
		return fortHealth;
	}
	public int getMaxFortHealth(){
		return maxFortHealth;
	}
	public int getGold(){
		return gold;
	}
	public int getScore(){
		return score;
	}
	public bool isOver (){
		return gameOver;
	}
	public bool isGamePaused(){
		return gamePaused;
	}

	public List<GameObject> GetAllEnemies(){
		return allEnemies;
	}


	void Awake(){
		this.nextHeal = Time.time + 5f;
		this.nextFortify = Time.time + 20f;
		allEnemies = new List<GameObject>();
		penguinThrowers = new List<GameObject>();
	}

	void Start () {
		//the game starts on the first tap (StartGame overlay)
	}

	/// <summary>
	/// goldSpawn starts at 0, so there is no timed income until UpgradeFishery is bought.
	/// </summary>
	IEnumerator SpawnGold() {
		while (gameStart) {
			if (this.fortHealth <= 0) { break; }
			if (!this.isGamePaused()) {
				this.gold += goldSpawn;
			}
			yield return new WaitForSeconds (goldSpawnWait);
		}
	}

	IEnumerator SpawnSnowman () {
		while (gameStart) { //game enemy loop
			// Counters live in fields, not locals, so a coroutine restarted by UnpauseGame carries
			// on with the current wave instead of respawning it.
			while(this.enemySpawnNum < this.waveNumber + 7)
			{ //amount of monsters that spawn based on wave number
				// This break only leaves the inner loop. The check after the loop ends the outer
				// one.
				if (this.fortHealth <= 0) { break; } //if fort is destroyed, stop wave

				int enemyIndex = 0;
				// The int overload excludes the max, so rolls run 0..99 and each threshold is a
				// percentage. On waves 2-4 that gives 70% index 0 and 30% index 1.
				int enemyRoll = Random.Range(0,100);
				if(waveNumber<2){
					//Only normal snowmen will spawn on wave less 2
					enemyIndex=0;
				} else if(waveNumber<5){
					//Normal snowmen or Goblins
					if(enemyRoll<70){
						enemyIndex=0;
					} else{
						enemyIndex=1;
					}
				} else if(waveNumber<9){
					if(enemyRoll<50){
						enemyIndex=0;
					} else if(enemyRoll<80){
						enemyIndex=1;
					} else{
						enemyIndex=2;
					}
				} else if(waveNumber<14){
					if(enemyRoll<40){
						enemyIndex=0;
					} else if(enemyRoll<65){
						enemyIndex=1;
					} else if(enemyRoll<80){
						enemyIndex=2;
					} else{
						enemyIndex=3;
					}
				} else if(waveNumber<20){
					if(enemyRoll<30){
						enemyIndex=0;
					} else if(enemyRoll<50){
						enemyIndex=1;
					} else if(enemyRoll<65){
						enemyIndex=2;
					} else if(enemyRoll<80){
						enemyIndex=3;
					} else{
						enemyIndex=4;
					}
				} else if(waveNumber<27){
					if(enemyRoll<20){
						enemyIndex=0;
					} else if(enemyRoll<40){
						enemyIndex=1;
					} else if(enemyRoll<60){
						enemyIndex=2;
					} else if(enemyRoll<75){
						enemyIndex=3;
					} else if(enemyRoll<85){
						enemyIndex=4;
					} else{
						enemyIndex=5;
					}
				} else if(waveNumber<35){
					if(enemyRoll<20){
							enemyIndex=0;
						} else if(enemyRoll<40){
							enemyIndex=1;
						} else if(enemyRoll<55){
							enemyIndex=2;
						} else if(enemyRoll<65){
							enemyIndex=3;
						} else if(enemyRoll<80){
							enemyIndex=4;
						} else if(enemyRoll<90){
							enemyIndex=5;
						} else{
							enemyIndex=6;
						}
				} else {
					// From wave 35 any entry is picked evenly. Waves 27-34 already use index 6, so
					// enemyTypes needs at least 7 entries.
					enemyIndex=Random.Range(0,this.enemyTypes.Length);
				}

				//spawns any enemy at random, from enemy array (set up in inspector)
				GameObject enemyType =this.enemyTypes[enemyIndex];

				// Int arguments pick the int overload, so xPos is a whole number from 15 to 94.
				float xPos = Random.Range (15, 95);
				//places monster at random horizontal position
				Vector3 spawnPosition = new Vector3 (xPos, 10, 300);
				//instantiate random monster at random location
				GameObject newEnemy = Instantiate (enemyType, spawnPosition, new Quaternion(0,-180,0,0)) as GameObject;
				allEnemies.Add (newEnemy);

				//Special case to make more dragons
				if(enemyIndex==4){
					if(xPos>30){
						spawnPosition = new Vector3 (xPos-15, 10, 315);
					}else{
						spawnPosition = new Vector3 (xPos+30, 10, 330);
					}
					newEnemy = Instantiate (enemyType, spawnPosition, new Quaternion(0,-180,0,0)) as GameObject;
					allEnemies.Add (newEnemy);
					if(xPos<80){
						spawnPosition = new Vector3 (xPos+15, 10, 315);
					}else{
						spawnPosition = new Vector3 (xPos-30, 10, 330);
					}
					newEnemy = Instantiate (enemyType, spawnPosition, new Quaternion(0,-180,0,0)) as GameObject;
					allEnemies.Add (newEnemy);
				}

				enemySpawnNum++;
				yield return new WaitForSeconds (Random.Range (minSpawnWait, maxSpawnWait));
			}
			if (this.fortHealth <= 0) { break; }//if fort is destroyed, don't start next wave
			// Entries leave the list only through DestroyEnemy, so the next wave waits until it
			// has been called for every spawned enemy.
			while (allEnemies.Count > 0) { //wait for all enemies to be killed
				yield return new WaitForSeconds(1);
			}
			yield return new WaitForSeconds(waveWait);//wait to begin next wave
			enemySpawnNum = 0; //reset spawn count
			waveIteration++;
			this.waveNumber++;
			// Both waits reach their floors after about 40 cleared waves: 2.0 - 40 * 0.05 and 3.5
			// - 40 * 0.08 = 0.3.
			minSpawnWait -= 0.05f;
			maxSpawnWait -= 0.08f;

			//Kongregate plugin API
			Application.ExternalCall("kongregate.stats.submit", "max_wave", waveNumber);
			Application.ExternalCall ("kongregate.stats.submit", "high_score", score);
			//Keep Snowmen from super spawning
			if (minSpawnWait < 0.02f)
				minSpawnWait = 0.02f;
			if (maxSpawnWait < 0.3f)
				maxSpawnWait = 0.3f;

			//Boost the attr. of each enemy every %(upgradeEveryWave) iteration
			if (waveIteration % upgradeEveryWave == 0) {
				enemyBaseIncrease = enemyBaseIncrease * enemyIncrease;
				this.waveIteration = 0;
				upgradeEveryWave--;

				if (upgradeEveryWave < 1) {
					upgradeEveryWave = 1;
				}
				// Before wave 35 the interval stays at least 2. After that, enemies can be boosted
				// every wave.
				if (upgradeEveryWave < 2 && waveNumber<35) {
					upgradeEveryWave = 2;
				}
			}
		} // while game start
	}

	public float GetEnemyBaseIncrease(){
		return enemyBaseIncrease;
	}

	public bool scatterShot(){
		if (!gameOver && gold>=scatterShotCost) {
			gold = gold - scatterShotCost;
			// Each purchase adds two levels. Cost runs 3000, 5000, 7000.
			this.scatterShotLvl = this.scatterShotLvl + 2;
			this.scatterShotCost = this.scatterShotCost + 2000;
			return true;
		}else{
			return false;
		}
	}
	public bool reduceDamage(){
		if (!gameOver && gold>=damageReduceCost) { 
			gold = gold - damageReduceCost;
			// The raise uses the level before it is incremented: 100, 200, 310, 430.
			this.damageReduceCost = this.damageReduceCost + 100 + 10 * this.damageReduceLv;
			this.damageReduceLv++;
			return true;
		}else{
			return false;
		}
	}
	public bool CreatePenguinThrower() {
		// At most 6 throwers, placed at throwerPositions[Count], so the array needs at least 6
		// entries.
		if (!gameOver && gold>=minionCost && this.minionLv<6) {
			gold = gold - minionCost;
			minionLv++;
			// Cost after each purchase: 220, 580, 1180, 2020, 3100.
			minionCost = 100 + 120 * (minionLv * minionLv);
			GameObject thrower =
				Instantiate (penguinThrower, throwerPositions[penguinThrowers.Count],Quaternion.identity) as GameObject;
			this.penguinThrowers.Add(thrower);
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeEnemyGold(){
		if (!gameOver && gold>=enemyGoldCost) { 
			gold = gold - enemyGoldCost;
			enemyGoldLv++;
			// Each level adds 1 gold per kill in DestroyEnemy. Cost after level 1 is 150, after
			// level 2 is 200.
			enemyGoldCost = 50 +(50 * (enemyGoldLv+1));
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeHeroAS(){
		if (!gameOver && gold>=heroASCost) { 
			gold = gold - heroASCost;
			// Cost runs 100, 150, 210, 280. The delay shrinks by 10% each level: 0.8, 0.72, 0.648.
			heroASCost = heroASCost + 50 + (10 * heroASLv);
			heroASLv++;
			playerAttackSpeed = playerAttackSpeed * 0.9f;
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeHeroAD(){
		if (!gameOver && gold>=heroADCost) {
			gold = gold - heroADCost;
			heroADCost = heroADCost + 50 + (10 * heroADLv);
			heroADLv++;
			// Damage grows 10% per level: 5, 5.5, 6.05.
			playerDmg = playerDmg * 1.1f;
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeMinionAS(){
		if (!gameOver && gold>=minionASCost) { 
			gold = gold - minionASCost;
			minionASCost = minionASCost + 50 + (10 * minionASLv);
			minionASLv++;
			throwerAttackSpeed = throwerAttackSpeed * 0.9f;
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeMinionAD(){
		if (!gameOver && gold>=minionADCost) {
			gold = gold - minionADCost;
			minionADCost = minionADCost + 50 + (10 * minionADLv);
			minionADLv++;
			throwerDmg = throwerDmg * 1.1f;
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeFishery(){
		if (!gameOver && gold>=fishingCost) { 
			gold = gold - fishingCost;
			// Cost runs 100, 200, 325, 475. Each level adds 1 gold per SpawnGold tick.
			fishingCost = fishingCost + 100 + (25 * fishingLv);
			fishingLv++;
			goldSpawn++;
			return true;
		}else{
			return false;
		}
	}
	public bool UpgradeWorkshop(){
		if (!gameOver && gold>=workshopCost) { 
			gold = gold - workshopCost;
			workshopCost = workshopCost + 100 + (10 * workshopLv);
			workshopLv++;
			// healthRepair drives both the per-second repair and the max-health growth. It is 0
			// until the first Workshop level.
			healthRepair++;
			return true;
		}else{
			return false;
		}
	}
	public bool BuyHealth(){
		// 25 gold buys up to 10 health, capped at max. The purchase is refused at full health.
		if (!gameOver && gold>=25 && fortHealth<maxFortHealth) { 
			gold=gold - 25;
			if(fortHealth>maxFortHealth-10){
				fortHealth = maxFortHealth;
			}
			else{
				fortHealth=fortHealth + 10;
			}
			return true;
		}else{
			return false;
		}
	}

	void Update () {

		this.RepairOrFortify ();	
	}

	/// <summary>
	/// The first repair is due 5 s after Awake and the first fortify 20 s after. Time.time keeps
	/// running while paused, so both are gated on gamePaused.
	/// </summary>
	void RepairOrFortify () {
		if (!gamePaused && !gameOver && Time.time > this.nextHeal) { //+,repair fort after x seconds
			if (fortHealth < maxFortHealth) {
				fortHealth = fortHealth + healthRepair;
				if (fortHealth > maxFortHealth) {
					fortHealth = maxFortHealth;
				}
				// A repair pushes fortifying back, so max health grows only after 5 s at full
				// health.
				this.nextFortify = Time.time + 5.0f; //after a repair, wait 5 seconds to increase max hp
			}
			this.nextHeal = Time.time + 1.0f; //wait a second before the next repair
		}
		
		// Max and current rise together, so the fort stays full and this can repeat every 5 s.
		if (!gamePaused && !gameOver && Time.time > this.nextFortify && fortHealth == maxFortHealth) {
			maxFortHealth = maxFortHealth + healthRepair;
			fortHealth = fortHealth + healthRepair;
			this.nextHeal = Time.time + 1.0f; //wait a second before the next repair
			this.nextFortify = Time.time + 5.0f; //wait 5 seconds to increase Max fort health
		}
	}

	void AddToScore (int additionalScore) {
		score += additionalScore;
		
		//Kongregate plugin API
		Application.ExternalCall("kongregate.stats.submit", "high_score", score);
	}

	void AddToGold (int additionalGold) {
		gold += additionalGold;
	}

	void TakeDamage (float enemyDamage) {
		// The cast truncates: 2.9 becomes 2. Each level removes 1 damage, with a floor of 1 per
		// hit. Damage 5 at level 3 deals 2, at level 5 deals 1.
		int damage = (int)enemyDamage; //enemies send their damage as a float
		if(damage>damageReduceLv){
			fortHealth = fortHealth-(damage-damageReduceLv);
		} else{
			fortHealth --;
		}
		if (fortHealth <= 0) {
			fortHealth = 0;
			GameOver();
		}
	}

	public void PauseGame () {
		StopCoroutine ("SpawnSnowman");
		StopCoroutine ("SpawnGold");

		gamePaused = true;
		rockSpawner.SendMessage("Pause");

		//Call all enemies and pause's coroutines
		foreach (GameObject enemy in allEnemies) {
			if(enemy){
				enemy.SendMessage("Pause");
			}
		}
		foreach (GameObject thrower in penguinThrowers) {
			if(thrower){
				thrower.SendMessage("Pause");
			}
		}

		// Time.time keeps running while paused, so the remaining waits are stored and re-added in
		// UnpauseGame.
		pausedTimeTillHeal = nextHeal - Time.time;
		pausedTimeTillFortify = nextFortify - Time.time;
	}

	public void UnpauseGame () {

		gamePaused = false;
		// A restarted coroutine begins at the top of its loop. SpawnGold pays once right away.
		// Before StartGame, gameStart is false, so both exit at once.
		StartCoroutine ("SpawnSnowman");
		StartCoroutine ("SpawnGold");
		rockSpawner.SendMessage("Unpause");

		//Call all enemies and resume their coroutines
		foreach (GameObject enemy in allEnemies) {
			if(enemy){
				enemy.SendMessage("Unpause");
			}
		}
		foreach (GameObject thrower in penguinThrowers) {
			if(thrower){
				thrower.SendMessage("Unpause");
			}
		}

		nextHeal = Time.time + pausedTimeTillHeal;
		nextFortify = Time.time + pausedTimeTillFortify;
	}

	/// <summary>
	/// gameOver is set before PauseGame, so the purchase methods and RepairOrFortify stop acting.
	/// </summary>
	void GameOver () {
		//Kongregate plugin API
		Application.ExternalCall("kongregate.stats.submit", "max_wave", waveNumber);
		Application.ExternalCall("kongregate.stats.submit", "high_score", score);
		//Destory Main Penguin
		Destroy (mainPenguin);
		//Pass game over Exit animation to all enemies and thrower towers
		foreach (GameObject enemy in allEnemies) {
			enemy.SendMessage("GameOver");
		}
		foreach (GameObject thrower in penguinThrowers) {
			thrower.SendMessage("GameOver");
		}
		//Set Game's attr.
		healthRepair =0;
		gameOver = true;
		// Pausing also hides the gear button in GameGUI, since it only draws while not paused or
		// while its menu is open.
		PauseGame ();
	}

	/*Custom Methods*/
	private void DestroyEnemy (GameObject enemy) {
		allEnemies.Remove (enemy);
		gold += enemyGoldLv;
	}

	public int getWaveNum(){
		return this.waveNumber;
	}
}
