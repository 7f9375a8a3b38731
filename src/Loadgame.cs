/*
 * Builds in code the persistent objects the game runs on, when LoadgameScene creates this object:
 * a Prefabs root holding template objects, and the GameMaster, Creator, camera, plugin, sound,
 * water and sprite roots. Awake creates every root inactive. It fills the data components from
 * JSON text resources, wires templates and objects into each other's fields, pads lists, reads
 * saved progress and gives empty picture fields placeholders. Only then does it activate the roots
 * and load the lobby. LoadProgress needs the filled PlayerMaster data and the camera link, and all
 * wiring must be done before activation lets the components' own Awake run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The game's start, doing in code what the Loadgame scene held: the persistent GameMaster, Creator,
/// camera and helper objects with the prefab templates, filled from the data files and from the
/// saved progress and settings. It then loads the lobby again, where SceneInfo finds the GameMaster.
/// </summary>
public class Loadgame : MonoBehaviour {

	/// <summary>
	/// Root of the templates. It is never set active here, so the boat, tower, effect and tile
	/// templates under it stay inactive in the hierarchy.
	/// </summary>
	GameObject templates;

	void Awake () {
		templates = Make("Prefabs", null);
		DontDestroyOnLoad(templates);

		GameObject master = Make("GameMaster", null, typeof(GameMaster), typeof(LevelStatsInfo), typeof(Items), typeof(PlayerMaster), typeof(GameLevel), typeof(Teams), typeof(Tutorial), typeof(Lobby), typeof(TouchControl), typeof(Interface), typeof(GameCenter), typeof(FBHandler), typeof(EveryplayHandler));
		GameObject creator = Make("Creator", null, typeof(CreateMap), typeof(Pad), typeof(PadAttackRange), typeof(AutoMove), typeof(MapSetup));
		GameObject cam = Make("Camera", null, typeof(Camera), typeof(CameraControl));
		GameObject plugins = Make("Plugins", null, typeof(UnityAdsCall));
		GameObject soundWave = Make("SoundWave", null, typeof(AudioSource));
		GameObject water = Make("Water", null, typeof(SpriteRenderer), typeof(WaterHandler));
		GameObject sprites = Make("ShipsSprites", null, typeof(ShipsSprites));
		// Camera.main looks the camera up by the MainCamera tag, so the camera has no Camera.main
		// answer without this tag.
		master.tag = "GameMaster";
		creator.tag = "Creator";
		cam.tag = "MainCamera";
		sprites.tag = "ShipsSprites";

		//Data
		Fill("LevelStatsInfo", master.GetComponent<LevelStatsInfo>());
		// Each Fill needs a TextAsset of that name under Resources, since Resources.Load returns
		// null otherwise. FromJsonOverwrite sets only the fields the JSON holds and leaves the
		// rest.
		Fill("Items", master.GetComponent<Items>());
		// PlayerMaster must be filled before LoadProgress, which reads its SaveName and
		// ScoresList.
		Fill("PlayerMaster", master.GetComponent<PlayerMaster>());
		Fill("MapSetup", creator.GetComponent<MapSetup>());
		// ShipInfo and TowerInfo entries are not components, so the Placeholders walk below never
		// reaches them; their null Texture fields, such as Icon, get 1x1 placeholders here
		// instead.
		foreach (ShipInfo ship in master.GetComponent<Items>().ShipList) Blank(ship);
		foreach (object entry in master.GetComponent<Items>().TowerList) Blank(entry);

		//Prefabs
		Transform cannonBall = Make("CannonBall", templates.transform, typeof(SpriteRenderer), typeof(CannonBall)).transform;
		// The three effects and the damage text are shared templates: the boat and the tower
		// template both point at these same objects.
		Transform fire = Effect("Fire");
		Transform explosion = Effect("Explosion");
		Transform hitAni = Effect("HitAni");
		Transform damageText = Make("DamageText", templates.transform, typeof(TextMesh), typeof(TextDamage)).transform;

		GameObject grid = Make("Grid", templates.transform, typeof(SpriteRenderer), typeof(GridItem), typeof(BoxCollider));
		// The box collider is the tile's hit area for Physics.Raycast.
		grid.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1.9f, 0.2f);
		grid.GetComponent<GridItem>().Textmesh = Make("Textmesh", grid.transform, typeof(TextMesh));

		Boat boat = Make("Boat", templates.transform, typeof(Boat), typeof(BoatMove)).GetComponent<Boat>();
		boat.Ship = Make("Ship", boat.transform, typeof(SpriteRenderer)).transform;
		boat.HealthTrans = Make("HealthTrans", boat.transform, typeof(SpriteRenderer)).transform;
		boat.BonusSprite = Make("BonusSprite", boat.transform, typeof(SpriteRenderer));
		boat.ActivePointer = Make("ActivePointer", boat.transform, typeof(SpriteRenderer));
		boat.AttackDir = Make("AttackDir", boat.transform, typeof(BoatAttackDir));
		// Both start hidden on the template.
		boat.BonusSprite.SetActive(false);
		boat.ActivePointer.SetActive(false);
		BoatAttackDir boatAttack = boat.AttackDir.GetComponent<BoatAttackDir>();
		boatAttack.Boat = boat.gameObject;
		boatAttack.Cannonball = cannonBall;
		boatAttack.Fire = fire;
		boat.Explosion = explosion;
		boat.HitAni = hitAni;
		boat.DamageText = damageText;

		// Wired the same way as the boat, but with TowerAttack on AttackDirection and no bonus
		// sprite or pointer.
		Tower tower = Make("Tower", templates.transform, typeof(Tower)).GetComponent<Tower>();
		tower.Ship = Make("Ship", tower.transform, typeof(SpriteRenderer)).transform;
		tower.HealthTrans = Make("HealthTrans", tower.transform, typeof(SpriteRenderer)).transform;
		tower.AttackDirection = Make("AttackDirection", tower.transform, typeof(TowerAttack)).transform;
		TowerAttack towerAttack = tower.AttackDirection.GetComponent<TowerAttack>();
		towerAttack.Tower = tower.gameObject;
		towerAttack.Cannonball = cannonBall;
		towerAttack.Fire = fire;
		tower.Explosion = explosion;
		tower.HitAni = hitAni;
		tower.DamageText = damageText;

		//Creator
		CreateMap map = creator.GetComponent<CreateMap>();
		map.Grid = grid;
		map.xRows = 9;
		creator.GetComponent<Pad>().GameMaster = master;
		creator.GetComponent<PadAttackRange>().GameMaster = master;
		// Rings pads each list to at least the count with new default entries and never shortens
		// it: a list holding 3 gets 7 more to reach 10, one holding 12 stays at 12.
		Rings(creator.GetComponent<Pad>().ListDist, 10);
		Rings(creator.GetComponent<PadAttackRange>().ListAttack, 8);
		Rings(creator.GetComponent<AutoMove>().ListAuto, 30);
		MapSetup setup = creator.GetComponent<MapSetup>();
		setup.Waves = Make("Waves", templates.transform, typeof(SpriteRenderer)).transform;
		setup.Wirle = Make("Wirle", templates.transform, typeof(SpriteRenderer)).transform;
		// IslandList comes from the MapSetup JSON filled above, so this loop must follow that
		// Fill; an island with Index 3 gets a template named Island3.
		foreach (IslandInfo island in setup.IslandList) {
			island.Island = Make("Island" + island.Index, templates.transform, typeof(SpriteRenderer)).transform;
		}

		//Camera
		CameraControl control = cam.GetComponent<CameraControl>();
		control.GameMaster = master;
		control.Rain = Make("Rain", cam.transform, typeof(SpriteRenderer));
		control.Rain.SetActive(false);
		control.Music1 = Make("Music1", cam.transform, typeof(AudioSource));
		control.Music2 = Make("Music2", cam.transform, typeof(AudioSource));
		// 44100 * 120 samples at 44100 per second give a 120 second, two-channel clip; both music
		// sources then start disabled.
		control.Music1.GetComponent<AudioSource>().clip = AudioClip.Create("Music1", 44100 * 120, 2, 44100, false);
		control.Music2.GetComponent<AudioSource>().clip = AudioClip.Create("Music2", 44100 * 120, 2, 44100, false);
		control.Music1.GetComponent<AudioSource>().enabled = false;
		control.Music2.GetComponent<AudioSource>().enabled = false;
		cam.transform.position = new Vector3(18, 9, -7.3f);
		// Euler(90, 0, 0) turns the camera's forward from +z to -y, so it looks straight down onto
		// the x-z plane from height 9.
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);

		//GameMaster
		GameMaster gm = master.GetComponent<GameMaster>();
		gm.Creator = creator;
		gm.Camera = cam;
		gm.Plugins = plugins;
		gm.SoundWave = soundWave;
		gm.Water = water;
		soundWave.GetComponent<AudioSource>().enabled = false;
		plugins.GetComponent<UnityAdsCall>().GameMaster = master;
		master.GetComponent<GameLevel>().Boat = boat.transform;
		master.GetComponent<GameLevel>().Tower = tower.transform;
		master.GetComponent<TouchControl>().Creator = creator;
		master.GetComponent<TouchControl>().CameraMove = cam;
		master.GetComponent<TouchControl>().MainCamera = cam;
		master.GetComponent<TouchControl>().canControl = true;
		master.GetComponent<FBHandler>().Facebook = true;

		Interface hud = master.GetComponent<Interface>();
		// The info windows are children of the GameMaster, so they persist with it; both are
		// hidden once wired into the Interface.
		BonusInfo bonusInfo = Make("BonusInfoWindow", master.transform, typeof(BonusInfo)).GetComponent<BonusInfo>();
		bonusInfo.Title = Make("Title", bonusInfo.transform, typeof(TextMesh));
		bonusInfo.Bonus = Make("Bonus", bonusInfo.transform, typeof(TextMesh));
		hud.BonusInfoWindow = bonusInfo.transform;
		ShipObjectInfo shipInfo = Make("ShipInfoWindow", master.transform, typeof(ShipObjectInfo)).GetComponent<ShipObjectInfo>();
		shipInfo.Title = Make("Title", shipInfo.transform, typeof(TextMesh));
		shipInfo.Health = Make("Health", shipInfo.transform, typeof(TextMesh));
		shipInfo.Damage = Make("Damage", shipInfo.transform, typeof(TextMesh));
		shipInfo.Defense = Make("Defense", shipInfo.transform, typeof(TextMesh));
		shipInfo.Range = Make("Range", shipInfo.transform, typeof(TextMesh));
		hud.BonusInfoWindow.gameObject.SetActive(false);
		hud.ShipInfoWindow = shipInfo.transform;
		hud.ShipInfoWindow.gameObject.SetActive(false);

		//Sprites per ship type
		int types = 1;
		// types is one more than the highest ShipType and at least 1: ShipTypes 0, 2 and 5 give 6,
		// so each of the eight lists gets Ship0 to Ship5 and every ShipType indexes a sprite.
		foreach (ShipInfo ship in master.GetComponent<Items>().ShipList) types = Mathf.Max(types, ship.ShipType + 1);
		ShipsSprites shipsSprites = sprites.GetComponent<ShipsSprites>();
		foreach (List<Sprite> list in new List<Sprite>[] { shipsSprites.ShipSpriteListA, shipsSprites.ShipSpriteListARight, shipsSprites.ShipSpriteListATop, shipsSprites.ShipSpriteListABottom, shipsSprites.ShipSpriteListB, shipsSprites.ShipSpriteListBRight, shipsSprites.ShipSpriteListBTop, shipsSprites.ShipSpriteListBBottom }) {
			for (int i = 0; i < types; i++) {
				list.Add(new Sprite { name = "Ship" + i });
			}
		}
		WaterHandler waterHandler = water.GetComponent<WaterHandler>();
		// ChangeWater indexes this list with LevelInfo.Water, so only Water values 0 to 2 have a
		// sprite.
		for (int i = 0; i < 3; i++) {
			waterHandler.WaterList.Add(new Sprite { name = "Water" + i });
		}

		// Must follow the gm.Camera assignment, since LoadProgress sets CameraControl.MusicOnOff
		// through it.
		LoadProgress(gm);

		// Art: every picture a script leaves empty gets a blank placeholder named after its field,
		// or after its object for a sprite renderer, down through the children.
		foreach (GameObject go in new GameObject[] { master, creator, cam, grid, boat.gameObject, tower.gameObject, cannonBall.gameObject, setup.Waves.gameObject, setup.Wirle.gameObject }) {
			// Runs while the roots are still inactive, so every placeholder is set before any
			// component wakes; plugins, soundWave, water and sprites are not walked.
			Placeholders(go.transform);
		}
		foreach (IslandInfo island in setup.IslandList) {
			Placeholders(island.Island);
		}

		// Activating each root is what lets its components' Awake run, with every reference
		// already set; Prefabs is not in this list.
		foreach (GameObject go in new GameObject[] { master, creator, cam, plugins, soundWave, water, sprites }) {
			DontDestroyOnLoad(go);
			go.SetActive(true);
		}
		Application.LoadLevel("Lobby");
	}

	/// <summary>
	/// Reads back what the scripts save: the level reached, the best scores, the lifetime counters,
	/// the tutorials done and the settings, in the encodings the settings screens write.
	/// </summary>
	void LoadProgress (GameMaster gm) {
		PlayerMaster pm = gm.GetComponent<PlayerMaster>();
		// Progress keys are SaveName plus a suffix, while the settings further down use bare keys
		// shared by every save. A missing key reads as 0.
		string save = pm.SaveName;
		gm.Level = PlayerPrefs.GetInt(save + "Level");
		for (int i = 0; i < pm.ScoresList.Count; i++) {
			// ScoresList[0] reads SaveName + Level1, a key distinct from SaveName + Level read
			// above. Each score is added onto whatever TotalScorePoints already holds.
			pm.ScoresList[i].Score = PlayerPrefs.GetInt(save + "Level" + (i + 1));
			pm.TotalScorePoints += pm.ScoresList[i].Score;
		}
		pm.ShotsFired = PlayerPrefs.GetInt(save + "ShotsFired");
		pm.ShipDestroyed = PlayerPrefs.GetInt(save + "ShipDestroyed");
		pm.TowerDestroyed = PlayerPrefs.GetInt(save + "TowerDestroyed");
		// The key is NoShipLosse, one letter shorter than the field; any other spelling reads a
		// different entry.
		pm.NoShipLosses = PlayerPrefs.GetInt(save + "NoShipLosse");
		pm.CloseCall = PlayerPrefs.GetInt(save + "CloseCall");
		gm.GetComponent<Tutorial>().TutCompleet = PlayerPrefs.GetInt(save + "TutCompleet");

		// SoundEffect, Music and FaceCam count as on only when stored as 1; Music on makes
		// MusicOnOff false.
		pm.SoundEffect = PlayerPrefs.GetInt("SoundEffect") == 1;
		pm.Music = PlayerPrefs.GetInt("Music") == 1;
		gm.Camera.GetComponent<CameraControl>().MusicOnOff = !pm.Music;
		// Stored inverted, with 1 as the default when absent. On a fresh install GetInt gives 1,
		// so Aliasing is false and antiAliasing becomes 2; a stored 0 makes Aliasing true and
		// antiAliasing 0.
		pm.Aliasing = PlayerPrefs.GetInt("Aliasing", 1) == 0;
		QualitySettings.antiAliasing = pm.Aliasing ? 0 : 2;
		// Also inverted: a stored 0, or no key at all, makes Everyplay true.
		pm.Everyplay = PlayerPrefs.GetInt("Everyplay") == 0;
		gm.GetComponent<FBHandler>().Everyplay = pm.Everyplay;
		pm.FaceCam = PlayerPrefs.GetInt("FaceCam") == 1;
	}

	/// <summary>An inactive object with these components, so that all are in place before Awake.</summary>
	static GameObject Make (string name, Transform parent, params System.Type[] types) {
		GameObject go = new GameObject(name);
		// A child is set active itself, so it is active in the hierarchy exactly when its parent
		// is.
		go.SetActive(parent != null);
		go.transform.parent = parent;
		foreach (System.Type type in types) {
			go.AddComponent(type);
		}
		return go;
	}

	Transform Effect (string name) {
		return Make(name, templates.transform, typeof(SpriteRenderer), typeof(ParticleDestory), typeof(ParticleSystem), typeof(ParticleEmitter), typeof(AudioSource)).transform;
	}

	static void Fill (string file, object target) {
		JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(file).text, target);
	}

	static void Rings<T> (List<T> rings, int count) where T : new() {
		while (rings.Count < count) {
			rings.Add(new T());
		}
	}

	static void Placeholders (Transform t) {
		// Blanks every component on the object, then recurses into each child, so a whole template
		// tree is covered.
		foreach (Component c in t.gameObject.GetComponents<Component>()) Blank(c);
		for (int i = 0; i < t.childCount; i++) {
			Placeholders(t.GetChild(i));
		}
	}

	static void Blank (object target) {
		// Only public fields are visited and only null ones change, so values from JSON or wiring
		// are kept. A Sprite field on a SpriteRenderer is named after its object, so the boat's
		// Ship child gets sprite Ship. Any other Sprite field is named after the field. A Texture
		// field, Texture2D included, gets a 1x1 Texture2D named after the field.
		foreach (FieldInfo field in target.GetType().GetFields()) {
			if (field.GetValue(target) != null) continue;
			if (field.FieldType == typeof(Sprite)) field.SetValue(target, new Sprite { name = target is SpriteRenderer ? ((Component)target).name : field.Name });
			else if (typeof(Texture).IsAssignableFrom(field.FieldType)) field.SetValue(target, new Texture2D(1, 1) { name = field.Name });
		}
	}

	/// <summary>The first scene: one object with SceneInfo for the lobby.</summary>
	public static void LobbyScene () {
		GameObject info = new GameObject("SceneInfo");
		info.SetActive(false);
		// SceneInfo is added while the object is inactive, so isLobby is already true when
		// activation runs SceneInfo's Awake.
		info.AddComponent<SceneInfo>().isLobby = true;
		info.SetActive(true);
	}

	public static void LoadgameScene () {
		// Created active, so Loadgame's Awake runs at once and builds everything.
		new GameObject("Loadgame", typeof(Loadgame));
	}
}
