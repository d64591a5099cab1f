/*
 * Caches the player's component scripts and scene systems, then drives all of them from Unity's
 * message methods in a fixed order. Awake looks the components up and calls their Init methods,
 * and Start calls the Start methods that take SystemConfig. Update copies GameController flags and
 * then runs each component's per-frame step, while FixedUpdate runs the controller and raycast
 * physics steps. Collision and trigger messages are forwarded to PlayerCollision and PlayerTrigger
 * along with the components those handlers take.
 */
using UnityEngine;
using System.Collections;

public class PlayerMain : MonoBehaviour 
{
	private GameObject gameobj;
    private PlayerMain playerMain;
    private PlayerProperties playerProperties;
    private PlayerController playerController;
    private PlayerGameplay playerGameplay;
    private PlayerCollision playerCollision;
    private PlayerTrigger playerTrigger;
    private PlayerRaycast playerRaycast;
    private PlayerInventory playerInventory;
    private PlayerAnimation playerAnimation;
    private PlayerSound playerSound;
	
    private MessageSystem messageSystem;
    private HUD hud;
    private LightingController lightingSystem;
    private CameraController cameraController;
    private GameController gameController;
    private SystemConfig systemConfig;
    
    public bool paused;
    public bool disableMenu;
    
    public bool playerDisabled;

    public bool wait;

    void Awake() 
    {
        gameobj = this.gameObject;
        // playerMain is this same component, cached so it can be passed along like the others.
        playerMain = gameobj.GetComponent<PlayerMain>( );
        playerController = gameobj.GetComponent<PlayerController>( );
        playerTrigger = gameobj.GetComponent<PlayerTrigger>( );
        playerGameplay = gameobj.GetComponent<PlayerGameplay>( );
        playerProperties = gameobj.GetComponent<PlayerProperties>( );
        playerCollision = gameobj.GetComponent<PlayerCollision>( );
        playerRaycast = gameobj.GetComponent<PlayerRaycast>( );
        playerInventory = gameobj.GetComponent<PlayerInventory>( );
        playerAnimation = gameobj.GetComponent<PlayerAnimation>( );
        playerSound = gameobj.GetComponent<PlayerSound>( );
        
        // A leading slash makes Transform.Find search from the scene root, so objects named
        // System, System_Lighting and Camera_Target must exist at root level.
        systemConfig = transform.Find("/System").GetComponent<SystemConfig>( );
        gameController = transform.Find("/System").GetComponent<GameController>( );
        lightingSystem = transform.Find("/System_Lighting").GetComponent<LightingController>( );
        messageSystem = transform.Find("/System").GetComponent<MessageSystem>( );
        hud = transform.Find("/System").GetComponent<HUD>( );
        cameraController = transform.Find("/Camera_Target").GetComponent<CameraController>( );
        
        // Init calls run in Awake, so Unity finishes them before any Start method runs.
        playerProperties.InitPlayerProperties(gameobj, hud);
        playerController.InitPlayerController(gameobj);
        playerRaycast.InitPlayerRaycast(gameobj);
        playerGameplay.InitPlayerGameplay( );
        playerAnimation.InitPlayerAnimations( );
    }
    
    // Use this for initialization
    void Start() 
    {
        playerController.StartPlayerController(systemConfig); 
        playerProperties.StartPlayerProperties(systemConfig);
        playerTrigger.SaveTriggerValues( );
        playerGameplay.StartPlayerGameplay( );
        // Creates the empty saved inventory in Start, after every Awake and before the first
        // Update.
        playerInventory.InitPlayerInventory( );    
        playerAnimation.StartPlayerAnimations( );
    }
    
    // Update is called once per frame
    void Update() 
    {   
        // Each frame with wait set starts another Wait coroutine and skips the rest of Update; the
        // first coroutine to finish clears the flag about two seconds after wait was first seen.
        if(wait == true) 
        {
            StartCoroutine("Wait");
            return;
        }
        
        
        // GameController's flags are copied every frame before the pause check, so they keep
        // tracking even while paused.
        if(gameController.playerDisabled == true) 
        {
            playerDisabled = true;
        }
        else if(gameController.playerDisabled == false) 
        {
            playerDisabled = false;
        }
        
        if(gameController.playerControlsDisabled == true) 
        {
            playerController.controllerEnabled = false;
        }
        else if(gameController.playerControlsDisabled == false) 
        { 
            playerController.controllerEnabled = true;
        }
        
        // The menu is blocked while the player is in the air and not on a vertical ladder.
        if(playerController.onGround == false && playerTrigger.ladderVerticalTrue == false)
        {
            disableMenu = true;
        }
        else if(playerController.onGround == true || playerTrigger.ladderVerticalTrue == true)
        {
            disableMenu = false;
        }
            
        if(paused == true) 
        {
            return;
        }
        else 
        {
            // Order matters: each step sees values already changed this frame by the steps before
            // it; for example, the inventory runs after gameplay and before triggers and
            // animation.
            playerProperties.ApplyPlayerProperties(gameobj, cameraController);
            playerController.ApplyPlayerControllerUpdate(gameobj, playerMain, playerProperties, playerGameplay, playerCollision, playerTrigger, playerRaycast, systemConfig);
            playerGameplay.ApplyPlayerGameplay(gameobj, playerProperties, playerController, playerTrigger, playerInventory, playerRaycast, playerAnimation, playerSound, lightingSystem, gameController);
            playerInventory.ApplyPlayerInventory(playerProperties, playerController, playerGameplay);
            playerTrigger.ApplyPlayerTriggerUpdate(gameobj, playerProperties, playerController, playerGameplay, playerAnimation);
            playerAnimation.ApplyPlayerAnimations(gameobj, playerMain, playerProperties, playerController, playerTrigger, playerGameplay, playerRaycast);
            playerSound.ApplyPlayerSoundEffects(playerController, gameController);
        }
    }
    
    void FixedUpdate() 
    {
        // stop player motion for half a second at start.
        if(Time.time < 0.5) { return; }
        
        // temp for pause.
        if(paused == true) 
        {
            return;
        }
        else if(gameController.playerDisabled == true) 
        {
            return;
        }
        else 
        {
            // Controller physics runs before the raycast step in every physics tick.
            playerController.ApplyPlayerControllerFixedUpdate(gameobj, playerProperties, playerGameplay, playerTrigger, playerRaycast);
            playerRaycast.ApplyPlayerRaycastFixedUpdate(gameobj, playerProperties, playerController, playerTrigger, playerGameplay, playerInventory);
        } 
    }
    
    /// <summary>
    /// Collision and trigger messages are passed on unchanged, each with the components its handler
    /// takes.
    /// </summary>
    void OnCollisionEnter(Collision collision) 
    {
        playerCollision.PlayerCollisionEnter(gameobj, collision, playerController, playerAnimation);
    }
    
    void OnCollisionStay(Collision collision) 
    {
        playerCollision.PlayerCollisionStay(gameobj, collision, playerController);
    }
    
    void OnCollisionExit(Collision collision) 
    {
        playerCollision.PlayerCollisionExit(gameobj, collision);
    }
    
    void OnTriggerEnter(Collider collider) 
    {
        playerTrigger.PlayerTriggerEnter(gameobj, collider, playerController, playerProperties, playerGameplay, playerAnimation, messageSystem);
    }
    
    void OnTriggerStay(Collider collider) 
    {
        playerTrigger.PlayerTriggerStay(gameobj, collider, playerProperties, playerController, playerTrigger, playerGameplay, playerInventory, lightingSystem, messageSystem);
    }
    
    void OnTriggerExit(Collider collider) 
    {
        playerTrigger.PlayerTriggerExit(gameobj, collider, playerProperties, playerController, playerGameplay);
    }

    /// <summary>
    /// Calls each component's load or default method and turns this GameObject's collider back on.
    /// </summary>
    public void LoadPlayer( ) 
    {
        playerController.PlayerControllerLoadValues(gameobj, true, true);
        playerProperties.LoadSavedValues( );
        playerGameplay.PlayerGameplayDefaultValues( );
        playerAnimation.PlayerAnimationLoadDefaultProperties( );
        playerTrigger.PlayerTriggerLoadDefaultValues( );
        gameobj.collider.enabled = true;
    }

    /// <summary>
    /// Waits two seconds of scaled game time, then clears wait.
    /// </summary>
    IEnumerator Wait() 
    {
        yield return new WaitForSeconds(2);
        wait = false;
    }

}
