// The game's scene, built in code: every root object that DralaRio's scripts look up by name, with the
// components and inspector values they expect, a floor to stand on and blank placeholder art, clips and sounds.
using UnityEngine;
using DralaRio.Database.Environment;

namespace DralaRioHost
{
	/// <summary>
	/// Builds the scene in one pass from Build; Label builds on Quad and Quad on Obj, and most
	/// helpers return what they made so calls can nest.
	/// </summary>
	public static class GameScene
	{
		// Layers: the player's body casts hit layers 2, 9 and 15 (PlayerRaycast), so the floor is on 9 and the player
		// on 8. Each HUD has its own layer, drawn by its own camera.
		public const int LayerOverlay = 5, LayerPlayer = 8, LayerGround = 9, LayerMenu = 10, LayerMap = 11;
		/// <summary>
		/// The main camera's mask in BuildCameras leaves out layers 5 and 10 to 14, so objects on
		/// those show only through that layer's own camera; 0, 8 and 9 go to the main camera.
		/// </summary>
		public const int LayerCutscene = 12, LayerHUDOverlay = 13, LayerFX = 14;
		/// <summary>
		/// Number of one-shot particle templates made in BuildSystems and handed in order to
		/// SurfaceEffects; each name suffix, SurfaceFX_0 to SurfaceFX_20, equals its index.
		/// </summary>
		public const int SurfaceEffectCount = 21;
		// The level starts in area (16, 5), where the map's start cell and MapController's start position are.
		public const float FloorTop = 500f;
		/// <summary>
		/// x is the centre of Ground and of both walls; y puts the centre of the player's 5-high
		/// collider 3 above FloorTop, so its bottom starts at 500.5, half a unit over the floor's
		/// top face.
		/// </summary>
		public static readonly Vector3 PlayerStart = new Vector3(1650f, FloorTop + 3f, 0f);

		/// <summary>
		/// Each name becomes a 1-second blank clip on the armature's Animation, under the same
		/// state name.
		/// </summary>
		static readonly string[] playerClips = { "ActionIdle", "ActionWalk", "ActionRun", "ActionJump", "ActionJumpNew", "ActionFall",
			"ActionLand", "ActionLandNew", "ActionClimb", "ActionDie", "ActionShootStill", "ActionShootUpStill", "ActionShootDown",
			"ActionPush", "ActionPull" };

		/// <summary>
		/// The inactive root that Build makes first; Prefab and several builders parent to it, and
		/// before Build has run it is null, so they would make live root objects instead.
		/// </summary>
		static GameObject prefabs;

		// Builds the whole scene; Host.LoadScene(GameScene.Build) runs it with Awake held back until it returns.
		public static void Build()
		{
			prefabs = Obj("Prefabs");
			// Every child made later under this root, such as the debug quads, surface effects and
			// clue labels, is inactive in the hierarchy too.
			prefabs.SetActive(false);
			Obj("Debug");
			Obj("ObjectPool");
			Obj("FXPool");
			// Ground is 10 high and centred 5 below FloorTop, so its top face is at FloorTop; 1000
			// wide, it spans x 1150 to 2150.
			Box("Ground", new Vector3(PlayerStart.x, FloorTop - 5f, 0f), new Vector3(1000f, 10f, 20f), LayerGround, ObjectClass.Ground, SurfaceType.Rock);
			// Each wall is 10 wide and centred 505 from PlayerStart.x, so its inner face meets the
			// ground's end; 40 high and centred at FloorTop + 20, it runs from the floor up to
			// 540.
			Box("Wall_Left", new Vector3(PlayerStart.x - 505f, FloorTop + 20f, 0f), new Vector3(10f, 40f, 20f), LayerGround, ObjectClass.Wall, SurfaceType.Rock);
			Box("Wall_Right", new Vector3(PlayerStart.x + 505f, FloorTop + 20f, 0f), new Vector3(10f, 40f, 20f), LayerGround, ObjectClass.Wall, SurfaceType.Rock);
			BuildPlayer();
			BuildSystems();
			BuildCameras();
			BuildOverlay();
			BuildMap();
			BuildGameMenu();
			BuildCutscenes();
		}

		// ---- helpers, also for tests that add the objects a job needs ----

		public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
				// The layer is copied once, at creation: builders set a root's layer before adding
				// children (HUD_Overlay_Elements gets 5, then Stats and its labels inherit 5), and
				// later changes to the parent do not reach existing children, which SetLayer
				// handles.
				go.layer = parent.layer;
			}
			// Local coordinates: relative to the parent when one is given, world coordinates for a
			// root.
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return go.AddComponent<T>();
		}

		public static Material Mat(string shader = "Diffuse")
		{
			return new Material(Shader.Find(shader));
		}

		public static Texture2D Tex()
		{
			return new Texture2D(2, 2);
		}

		public static AnimationClip Clip(string name, float length)
		{
			return new AnimationClip(name, length);
		}

		public static AudioClip Sound(string name, float length)
		{
			// One channel at 1000 samples a second, so the sample count is the length in
			// milliseconds: 0.25 s gives 250 samples, and the clip's length reads back as 250 /
			// 1000 = 0.25.
			return AudioClip.Create(name, (int)(length * 1000f), 1, 1000, false, false);
		}

		public static AudioClip[] Sounds(string name, int count, float length)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++)
				clips[i] = Sound(name + i, length);
			return clips;
		}

		// A drawn object: a renderer with its own blank material of the given alpha.
		public static GameObject Quad(string name, GameObject parent = null, float alpha = 1f)
		{
			GameObject go = Obj(name, parent);
			Material m = Mat();
			// Each quad gets its own material from Mat, so a later change to one object's colour
			// or alpha stays local; alpha 0 also keeps a label out of Program.ScreenText, which
			// skips materials with alpha 0 or less.
			m.color = new Color(1f, 1f, 1f, alpha);
			Add<MeshRenderer>(go).sharedMaterial = m;
			return go;
		}

		public static TextMesh Label(string name, GameObject parent, string text, float alpha = 1f)
		{
			TextMesh mesh = Add<TextMesh>(Quad(name, parent, alpha));
			mesh.text = text;
			return mesh;
		}

		public static ParticleSystem Particles(string name, GameObject parent = null)
		{
			GameObject go = Obj(name, parent);
			// The renderer with its additive material goes on the object before the ParticleSystem
			// itself.
			Add<ParticleSystemRenderer>(go).sharedMaterial = Mat("Particles/Additive");
			return Add<ParticleSystem>(go);
		}

		// A child of the inactive "Prefabs" root: never found or awoken, but Instantiate makes live copies of it.
		public static GameObject Prefab(string name, int layer = 0)
		{
			GameObject go = Obj(name, prefabs);
			// Replaces the layer copied from the prefabs root, so the template and its copies
			// carry the given layer.
			go.layer = layer;
			return go;
		}

		// A solid box of the level: collider, ObjectType and a renderer.
		public static GameObject Box(string name, Vector3 center, Vector3 size, int layer, ObjectClass objectClass, SurfaceType surface = SurfaceType.None)
		{
			// Made without a parent, so position places the box in world space.
			GameObject go = Quad(name);
			go.transform.position = center;
			go.layer = layer;
			Add<BoxCollider>(go).size = size;
			ObjectType type = Add<ObjectType>(go);
			type.objectClass = objectClass;
			type.surfaceType = surface;
			return go;
		}

		public static void SetLayer(GameObject go, int layer)
		{
			go.layer = layer;
			// Unlike Obj, which copies a layer once, this walks the whole subtree and sets every
			// descendant.
			foreach (Transform child in go.transform)
				SetLayer(child.gameObject, layer);
		}

		static Camera Cam(string name, float x, float y, float z, int mask, bool enabled)
		{
			Camera cam = Add<Camera>(Obj(name, null, x, y, z));
			cam.cullingMask = mask;
			cam.enabled = enabled;
			return cam;
		}

		static T Disabled<T>(GameObject go) where T : Behaviour
		{
			T b = Add<T>(go);
			b.enabled = false;
			return b;
		}

		static Transform[] Children(GameObject parent, string name, string[] texts, float alpha)
		{
			Transform[] items = new Transform[texts.Length];
			for (int i = 0; i < texts.Length; i++)
				items[i] = texts[i] == null ? Quad(name + i, parent, alpha).transform : Label(name + i, parent, texts[i], alpha).transform;
			return items;
		}

		static GameObject[] Objects(Transform[] items)
		{
			GameObject[] gos = new GameObject[items.Length];
			// Keeps the order, so index i names the same object in both arrays.
			for (int i = 0; i < items.Length; i++)
				gos[i] = items[i].gameObject;
			return gos;
		}

		// ---- the scene ----

		static void BuildPlayer()
		{
			// Program.Report finds the player by this name for its position line.
			GameObject player = Obj("Player", null, PlayerStart.x, PlayerStart.y, PlayerStart.z);
			player.tag = "Player";
			player.layer = LayerPlayer;
			Add<BoxCollider>(player).size = new Vector3(2f, 5f, 2f);
			Rigidbody body = Add<Rigidbody>(player);
			// Kinematic and without gravity, the body is not pulled down or pushed by the physics
			// step.
			body.isKinematic = true;
			body.useGravity = false;
			Add<ObjectType>(player).objectClass = ObjectClass.Player;

			// The hierarchy is Player/Model, holding Body and Armature/Pelvis/Spine; the clips sit
			// on Armature's Animation, not on Player.
			GameObject model = Obj("Model", player);
			Quad("Body", model);
			GameObject armature = Obj("Armature", model);
			GameObject pelvis = Obj("Pelvis", armature);
			GameObject spine = Obj("Spine", pelvis);
			Animation animation = Add<Animation>(armature);
			foreach (string clip in playerClips)
				animation.AddClip(Clip(clip, 1f), clip);

			Add<PlayerMain>(player);
			Add<PlayerController>(player).direction = Vector3.right;
			Add<PlayerTrigger>(player);
			Add<PlayerGameplay>(player);
			Add<PlayerCollision>(player);
			Add<PlayerInventory>(player);

			PlayerAnimation anim = Add<PlayerAnimation>(player);
			anim.armature = armature.transform;
			anim.model = model.transform;
			anim.pelvis = pelvis.transform;
			// Hip bones are children of Pelvis and shoulder bones of Spine.
			anim.L_hip = Obj("L_Hip", pelvis).transform;
			anim.R_hip = Obj("R_Hip", pelvis).transform;
			anim.L_shoulder = Obj("L_Shoulder", spine).transform;
			anim.R_shoulder = Obj("R_Shoulder", spine).transform;

			PlayerSound sound = Add<PlayerSound>(player);
			sound.soundFX = Sounds("PlayerSound", 5, 0.5f);
			sound.audioSource = Obj("Audio", player);
			// playOnAwake off, so the source stays silent until something plays it.
			Add<AudioSource>(sound.audioSource).playOnAwake = false;

			PlayerRaycast raycast = Add<PlayerRaycast>(player);
			// Under the inactive prefabs root these debug shapes are not active; alpha 0.5 and
			// 0.25 make them half and quarter opaque.
			raycast.debugSphere = Quad("RaycastDebugSphere", prefabs, 0.5f);
			raycast.debugCube = Quad("RaycastDebugCube", prefabs, 0.25f);
			raycast.debugActiveHitPoint = new GameObject[4];

			// customTransforms: 0 glow, 1 hit FX, 2-5 shot (outwave, inwave, trail, centre), 6-7 water, 8 drowning timer
			PlayerProperties properties = Add<PlayerProperties>(player);
			// The eight names fill slots 0 to 7 in the order of the comment above; slot 8 gets the
			// drown timer after the loop.
			string[] fx = { "FX_Glow", "FX_Hit", "FX_ShotOutwave", "FX_ShotInwave", "FX_ShotTrail", "FX_ShotCenter", "FX_WaterRipples", "FX_WaterWaves" };
			properties.customTransforms = new Transform[9];
			for (int i = 0; i < fx.Length; i++)
			{
				ParticleSystem ps = Particles(fx[i], player);
				ps.playOnAwake = false;
				// Emission stays on for the first six (glow, hit and the four shot effects) and is
				// off for the two water effects, i = 6 and 7.
				ps.enableEmission = i < 6;
				properties.customTransforms[i] = ps.transform;
			}
			GameObject timer = Quad("DrownTimer", player);
			// Four units above the player's origin, with its renderer off so it is not drawn at
			// start.
			timer.transform.localPosition = new Vector3(0f, 4f, 0f);
			timer.renderer.enabled = false;
			OverlayTimerAnimation countdown = Add<OverlayTimerAnimation>(timer);
			// A five-second countdown, scaled within 5 to 7.5.
			countdown.countdownTime = 5f;
			countdown.scaleMinMax = new Vector2(5f, 7.5f);
			properties.customTransforms[8] = timer.transform;
		}

		static void BuildSystems()
		{
			GameObject system = Obj("System");
			Add<SystemConfig>(system);
			Add<GameController>(system);
			Add<MessageSystem>(system);
			Add<GUIMain>(system);
			Add<HUD>(system);
			Add<GameStats>(system);

			GameObject lighting = Obj("System_Lighting");
			// Local (0, 100, -50) under a root at the origin, which is also its world position.
			Light sun = Add<Light>(Obj("Sun", lighting, 0f, 100f, -50f));
			sun.type = LightType.Directional;
			// Tilted 45 degrees about x, so the directional light points down and forward.
			sun.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
			LightingController lights = Add<LightingController>(lighting);
			lights.sunLight = sun;
			lights.skyboxMaterial = Mat("RenderFX/Skybox");

			GameObject audio = Obj("System_Audio");
			Add<AudioSource>(audio).playOnAwake = false;
			// Two 120-second tracks, Music0 and Music1, 120000 samples each.
			Add<AudioController>(audio).playlist = Sounds("Music", 2, 120f);

			GameObject dialogue = Obj("System_Dialogue");
			Add<DialogueMain>(dialogue);
			Add<DialogueLibrary>(dialogue);

			// Hit and pickup effects: particles that play once and remove themselves.
			GameObject[] effects = new GameObject[SurfaceEffectCount];
			for (int i = 0; i < effects.Length; i++)
			{
				ParticleSystem ps = Particles("SurfaceFX_" + i, prefabs);
				// Templates under the inactive prefabs root: one second long, not looping, with
				// one-second particles.
				ps.loop = false;
				ps.duration = 1f;
				ps.startLifetime = 1f;
				Add<ParticleController>(ps.gameObject).destroyAfterEmission = true;
				effects[i] = ps.gameObject;
			}
			Add<SurfaceEffects>(Obj("System_SurfaceFX")).surfaceEffects = effects;
		}

		static void BuildCameras()
		{
			// Starts over the player, at z 0.
			GameObject target = Obj("Camera_Target", null, PlayerStart.x, PlayerStart.y, 0f);
			CameraController follow = Add<CameraController>(target);
			follow.index = -1;
			follow.impactMagnitude = 10f;
			Add<OverlayFXController>(target).overlayTextures = new Texture[] { Tex(), Tex() };

			// Bits 5 and 10 to 14: 32 + 1024 + 2048 + 4096 + 8192 + 16384 = 31776; the main
			// camera's mask ~31776 covers every other layer, including 0, 8 (player) and 9
			// (ground).
			int huds = (1 << LayerOverlay) | (1 << LayerMenu) | (1 << LayerMap) | (1 << LayerCutscene) | (1 << LayerHUDOverlay) | (1 << LayerFX);
			Camera main = Cam("Camera_Main", PlayerStart.x, PlayerStart.y, -100f, ~huds, true);
			// The MainCamera tag makes this the camera Camera.main returns.
			main.tag = "MainCamera";
			Add<OverlayFX>(main.gameObject).material = Mat("Hidden/OverlayFX");
			// Of the image effects here, only OverlayFX and Vignetting start enabled.
			Disabled<MotionBlur>(main.gameObject);
			Disabled<BlurEffect>(main.gameObject);
			Disabled<GrayscaleEffect>(main.gameObject);
			Add<Vignetting>(main.gameObject);
			Disabled<AntialiasingAsPostEffect>(main.gameObject);

			Camera menu = Cam("Camera_HUD_Menu", 0f, 1000f, 0f, 1 << LayerMenu, false);
			Disabled<Vignetting>(menu.gameObject);
			Disabled<GrayscaleEffect>(menu.gameObject);
			HUDCameraController hudCamera = Add<HUDCameraController>(menu.gameObject);
			hudCamera.isActive = true;
			GameObject view = Obj("HUD_Menu_View", null, 0f, 1000f, 0f);
			// All three targets are the same object, at the menu camera's own position.
			hudCamera.targetPositions = new GameObject[] { view, view, view };

			// Each HUD camera sits 20 back from its HUD root: overlay at y -1000, map at y 3000,
			// cutscene at (-1000, -100); of the six HUD cameras only Camera_Overlay and Camera_FX
			// start enabled, so Program.ScreenText reports no menu, map or cutscene text at first.
			Cam("Camera_HUD_Overlay", 0f, 2000f, -20f, 1 << LayerHUDOverlay, false);
			Cam("Camera_Overlay", 0f, -1000f, -20f, 1 << LayerOverlay, true);
			Cam("Camera_FX", 50f, 50f, -100f, 1 << LayerFX, true);
			Cam("Camera_HUD_Map", 0f, 3000f, -20f, 1 << LayerMap, false);
			Cam("Camera_Cutscene", -1000f, -100f, -20f, 1 << LayerCutscene, false);
		}

		static void BuildOverlay()
		{
			GameObject hud = Obj("HUD_Overlay_Elements", null, 0f, -1000f, 0f);
			hud.layer = LayerOverlay;
			// Local (-12, 6) under a root at y -1000 puts Stats at world (-12, -994).
			GameObject stats = Obj("Stats", hud, -12f, 6f, 0f);
			string[] names = { "Points", "Health", "HealthMax", "Energy", "EnergyMax" };
			// Points on the first row; Health and HealthMax on the next, 2 apart; Energy and
			// EnergyMax on the third.
			Vector3[] places = { Vector3.zero, new Vector3(0f, -1f, 0f), new Vector3(2f, -1f, 0f), new Vector3(0f, -2f, 0f), new Vector3(2f, -2f, 0f) };
			GameObject[] texts = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				TextMesh text = Label(names[i], stats, "");
				text.transform.localPosition = places[i];
				OverlayTextController controller = Add<OverlayTextController>(text.gameObject);
				controller.showAlways = true;
				controller.col = Color.white;
				texts[i] = text.gameObject;
			}
			OverlayController overlay = Add<OverlayController>(hud);
			overlay.mainElements = new GameObject[] { stats };
			// texts follows names, so indices 0 to 4 are Points, Health, HealthMax, Energy and
			// EnergyMax.
			overlay.pointsTextElement = texts[0];
			overlay.healthTextElement = texts[1];
			overlay.healthMaxTextElement = texts[2];
			overlay.energyTextElement = texts[3];
			overlay.energyMaxTextElement = texts[4];
			overlay.checkpointGraphic = Quad("CheckpointGraphic", hud);
			overlay.clueFoundGraphic = Quad("ClueFoundGraphic", hud);
			// Each graphic has its own material from Quad, so this sets the value on that graphic
			// only.
			overlay.checkpointGraphic.renderer.sharedMaterial.SetFloat("_BlendAmount", 1f);
			overlay.clueFoundGraphic.renderer.sharedMaterial.SetFloat("_BlendAmount", 1f);

			// World (-12, -994), the same point as Stats.
			GameObject clues = Obj("Overlay_Clues", null, -12f, -994f, 0f);
			clues.layer = LayerOverlay;
			CluesController cluesController = Add<CluesController>(clues);
			// Made under the inactive prefabs root, the clue labels take its layer 0; the loop
			// below moves each to layer 5.
			cluesController.clues = new GameObject[] { Label("Clue_Eagle", prefabs, "Eagle").gameObject, Label("Clue_Fist", prefabs, "Fist").gameObject,
				Label("Clue_Pyramid", prefabs, "Pyramid").gameObject };
			foreach (GameObject clue in cluesController.clues)
				clue.layer = LayerOverlay;
			cluesController.activeClues = new GameObject[3];

			foreach (string name in new[] { "OverlayTextElement", "OverlayAudioTextElement" })
			{
				// Roots with alpha 0: they start on layer 0 until set below, and
				// Program.ScreenText skips them while alpha stays 0.
				TextMesh text = Label(name, null, "", 0f);
				// OverlayTextElement sits 5 above the overlay root (y -995),
				// OverlayAudioTextElement 5 below (y -1005).
				text.transform.position = new Vector3(0f, name == "OverlayTextElement" ? -995f : -1005f, 0f);
				text.gameObject.layer = LayerOverlay;
				Add<OverlayTextController>(text.gameObject).duration = 4f;
			}
		}

		static void BuildMap()
		{
			GameObject map = Obj("HUD_Map_Elements", null, 0f, 3000f, 0f);
			map.layer = LayerMap;
			// The canvas quad is a child of the map root and so inherits layer 11.
			DrawMap draw = Add<DrawMap>(Quad("MapOverlayCanvas", map));
			draw.textureSize = 256;
			draw.blockSize = 8;
			draw.currentColor = new Color32(255, 255, 255, 255);
			draw.foundedColor = new Color32(128, 128, 128, 255);

			MapController controller = Add<MapController>(map);
			// Two quads, four empty labels, two arrow quads and three signal quads, all children
			// of the map root on layer 11.
			controller.positionIndicators = Objects(Children(map, "PositionIndicator", new string[2], 1f));
			controller.positionTextElements = Objects(Children(map, "PositionText", new[] { "", "", "", "" }, 1f));
			controller.arrowElements = Objects(Children(map, "Arrow", new string[2], 1f));
			controller.signalIndicators = Objects(Children(map, "Signal", new string[3], 1f));
			controller.positionIndicatorElement = Quad("YouAreHere", map);
		}

		static void BuildGameMenu()
		{
			// 13.5 below the menu camera's y of 1000 and 20 in front of it on z.
			GameObject menu = Obj("HUD_GameMenu_Elements", null, 0f, 986.5f, 20f);
			menu.layer = LayerMenu;
			GameHUD hud = Add<GameHUD>(menu);
			// Four, matching the four ring texts made below.
			hud.elements = 4;
			hud.elementDistance = 50f;
			hud.innerElement = Prefab("InnerElement", LayerMenu).transform;
			hud.outerElement = Prefab("OuterElement", LayerMenu).transform;
			hud.innerElementSmall = Prefab("InnerElementSmall", LayerMenu).transform;
			hud.slotElement = Prefab("SlotElement", LayerMenu).transform;
			hud.slotElementSmall = Prefab("SlotElementSmall", LayerMenu).transform;
			hud._textElement = Prefab("TextElement", LayerMenu).transform;
			// Prefab adds no renderer, so each template gets one here with a fresh material, and
			// the text template also gets a TextMesh.
			foreach (Transform prefab in new[] { hud.innerElement, hud.outerElement, hud.innerElementSmall, hud.slotElement, hud.slotElementSmall })
				Add<MeshRenderer>(prefab.gameObject).sharedMaterial = Mat();
			Add<MeshRenderer>(hud._textElement.gameObject).sharedMaterial = Mat();
			Add<TextMesh>(hud._textElement.gameObject);

			hud.textElement = Children(menu, "RingText", new[] { "Inventory", "Skills", "Map", "Menu" }, 1f);
			// Ten digit labels, 0 to 9, whose renderers are switched off below so none shows at
			// first.
			hud.numberElement = Children(menu, "Number", new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" }, 1f);
			foreach (Transform number in hud.numberElement)
				number.renderer.enabled = false;
			hud.buttonIcons = Children(menu, "ButtonIcon", new string[7], 0.4f);
			// Empty arrays rather than null.
			hud.inventoryIcons = new Transform[0];
			hud.inventoryDescriptions = new Transform[0];
			hud.skillIcons = Children(menu, "SkillIcon", new string[4], 0.2f);
			// Descriptions have alpha 0, so Program.ScreenText skips them while their icons show
			// at 0.2; the first skill text is empty.
			hud.skillDescriptions = Children(menu, "SkillText", new[] { "", "Damage", "Health", "Energy" }, 0f);
			hud.mapIcons = Children(menu, "MapIcon", new string[3], 0.2f);
			hud.mapDescriptions = Children(menu, "MapText", new[] { "World", "Coins", "Area" }, 0f);
			hud.menuIcons = Children(menu, "MenuIcon", new string[2], 0.2f);
			hud.menuDescriptions = Children(menu, "MenuText", new[] { "Restart", "Quit" }, 0f);
			hud.indicatorElement = Quad("Indicator", Obj("IndicatorPivot", menu)).transform;
			hud.indicatorElement.renderer.enabled = false;

			GameObject audio = Obj("Audio", menu);
			hud.audioSource = Add<AudioSource>(audio);
			hud.audioSource.playOnAwake = false;
			// Three 0.25-second clips, MenuSound0 to MenuSound2, on the same object as the source.
			Add<AudioClipArray>(audio).audioClip = Sounds("MenuSound", 3, 0.25f);
		}

		static void BuildCutscenes()
		{
			// Same x and y as Camera_Cutscene, which sits 20 back on z.
			GameObject root = Obj("Cutscenes", null, -1000f, -100f, 0f);
			root.layer = LayerCutscene;
			CutsceneEventHandler handler = Add<CutsceneEventHandler>(root);
			handler.isActive = false;
			handler.startEvent = true;

			// The title: 0 black cover, 1 backdrop, 2-4 menu items, 5 "press Return", 6-7 title.
			GameObject intro = Obj("Cutscene_Intro", root);
			CutsceneController introScene = Add<CutsceneController>(intro);
			introScene.cutsceneType = CutsceneType.Intro;
			// Nulls become quads and strings labels, all at alpha 0, so no title text counts as on
			// screen at first.
			introScene.cutsceneImages = Objects(Children(intro, "Image", new[] { null, null, "Start", "Quit", null, "Press Return", "DralaRio", null }, 0f));
			// Color.black has alpha 1, so this makes the cover fully opaque while the other images
			// stay at alpha 0.
			introScene.cutsceneImages[0].renderer.material.color = Color.black;
			introScene.textMeshes = new[] { Dialogue(intro, "Text", DialogueDatabase.DialogueText.Dialogue_Intro_01) };

			// The story told after the title: one picture per page of dialogue.
			GameObject story = Obj("Cutscene_Story", root);
			// cutsceneType is left at its default value.
			CutsceneController storyScene = Add<CutsceneController>(story);
			storyScene.cutsceneImages = Objects(Children(story, "Image", new string[9], 0f));
			storyScene.textMeshes = new TextMesh[9];
			for (int i = 0; i < 9; i++)
				storyScene.textMeshes[i] = Dialogue(story, "Text" + i, DialogueDatabase.DialogueText.Dialogue_Intro_01 + i);

			GameObject demoEnd = Obj("Cutscene_DemoEnd", root);
			CutsceneController endScene = Add<CutsceneController>(demoEnd);
			endScene.cutsceneType = CutsceneType.DemoEnd;
			endScene.cutsceneImages = Objects(Children(demoEnd, "Image", new[] { null, "End of Demo", null }, 0f));

			// The handler holds the three scenes in this order: intro, story, demo end.
			handler.cutScenes = new[] { intro, story, demoEnd };
		}

		static TextMesh Dialogue(GameObject parent, string name, DialogueDatabase.DialogueText text)
		{
			// Empty text at full alpha; the DialogueController and a silent AudioSource go on the
			// same object.
			TextMesh mesh = Label(name, parent, "");
			DialogueController dialogue = Add<DialogueController>(mesh.gameObject);
			dialogue.dialogueText = text;
			dialogue.soundFX = Sound("DialogueBlip", 0.05f);
			Add<AudioSource>(mesh.gameObject).playOnAwake = false;
			return mesh;
		}
	}
}
