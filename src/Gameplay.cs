/*
 * Acts as a static event hub. Each event has a delegate type, a public static event and a static
 * method that raises it, so other scripts use it without holding an instance. Awake attaches this
 * component's own empty callbacks to every event, and OnDestroy detaches them, which keeps each
 * invocation list non-null while a Gameplay exists. Every raise method except screenSizeChange
 * invokes its event without a null check, so raising one that has no handler throws
 * NullReferenceException. Static events outlive scene loads, so each listener has to remove its
 * handler in its own OnDestroy.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour {

    public delegate void   OnScreenSizeChange();
    public static event    OnScreenSizeChange screenSizeChangeEvent;
  
    public delegate void   BlokAttack01(bool block);
    public static event    BlokAttack01 blokAttack01Event;

    public delegate void   CanPerformSpecial(bool can);
    public static event    CanPerformSpecial canPerfromSpecialEvent;  

    public delegate void   TakeDamage(Damage.Type type);
    public static event    TakeDamage takeDamageEvent;  

    public delegate void   ReleaseDamge();
    public static event    ReleaseDamge releaseDamageEvent;  

    /// <summary>
    /// gravity is a ushort, so callers can pass only 0 to 65535.
    /// </summary>
    public delegate void   BossDamage(Boss.DamageType type, ushort gravity);
    public static event    BossDamage bossDamageEvent;  

    public delegate void   GameWon();
    public static event    GameWon gameWonEvent;

    public delegate void   GameLose();
    public static event    GameLose gameLoseEvent;

    /// <summary>
    /// Listeners read stage as follows: 1 and 2 select weather in Climate01 and anything else
    /// resets it, while ClimateManager plays its cutscene only for values above 0.
    /// </summary>
    public delegate void   ClimateChange(int stage);
    public static event    ClimateChange climateChangeEvent;

    public delegate void   ClimateEndAnimation();
    public static event    ClimateEndAnimation climateEndAnimationEvent;


   public delegate void    Projectile();
   public static event     Projectile projectileEvent;

   public delegate void    Charge();
   public static event     Charge chargeEvent;
    

   /// <summary>
   /// The optional type=0 lets a handler be invoked with only a damage value; projectileDamage
   /// repeats the same default.
   /// </summary>
   public delegate void    ProjectileDamage(float damage, int type=0);
   public static event     ProjectileDamage projectileDamageEvent;

   public delegate void    ChargeDamage(float damage);
   public static event     ChargeDamage chargeDamageEvent;

   public delegate void    ShakeCamera(float strenght, float time);
   public static event     ShakeCamera shakeCameraEvent;

   public delegate void    BossPlayerCollision();
   public static event     BossPlayerCollision bossPlayerCollEvent;


   public delegate void    LightingLight();
   public static event     LightingLight lightingLightEvent;

   public delegate void    Capture();
   public static event     Capture captureEvent;

   public delegate void    CaptureGot();
   public static event     CaptureGot captureGotEvent;

   public delegate void    CaptureEnd();
   public static event     CaptureEnd captureEndEvent;

   public delegate void    ExtraLife(PlayerLife.Type type, float quantity); 
   public static event     ExtraLife extraLifeEvent;




      /// <summary>
      /// Any raise method other than screenSizeChange that is called before this Awake runs, with
      /// no other listener attached, finds a null event and throws.
      /// </summary>
      void Awake() {
      screenSizeChangeEvent += screenSizeChangeCallback;
      blokAttack01Event += blockAttack01Callback;
      canPerfromSpecialEvent += canPerfromSpecialCallback;
      takeDamageEvent += takeDamageCallback;
      releaseDamageEvent += releaseDamaCallback;
      bossDamageEvent += bossDamageCallback;
      gameWonEvent += gameWonCallback;
      gameLoseEvent += gameLoseCallback;
      climateChangeEvent += climateChangeCallback;
      climateEndAnimationEvent += climateEndAnimationCallback;
      projectileEvent += projectileCallBack;
      chargeEvent += chargeCallback;
      projectileDamageEvent += projectileDamageBack;
      chargeDamageEvent += chargeDamageCallback;
      shakeCameraEvent += shakeCameraCallBack;
      bossPlayerCollEvent += bossPlayerCollCallback;
      lightingLightEvent += lightingLightCallback;
      captureEvent += captureCallback;
      captureGotEvent += captureGotCallback;
      captureEndEvent += captureEndCallback;
      extraLifeEvent += extraLifeCallback;
      }

      /// <summary>
      /// Each -= must mirror a += in Awake; a callback left attached would keep this destroyed
      /// component referenced from a static event.
      /// </summary>
      void OnDestroy() {
      screenSizeChangeEvent -= screenSizeChangeCallback;
      blokAttack01Event -= blockAttack01Callback;
      canPerfromSpecialEvent -= canPerfromSpecialCallback;
      takeDamageEvent -= takeDamageCallback;
      releaseDamageEvent -= releaseDamaCallback;
      bossDamageEvent -= bossDamageCallback;
      gameWonEvent -= gameWonCallback;
      gameLoseEvent -= gameLoseCallback;
      climateChangeEvent -= climateChangeCallback;
      climateEndAnimationEvent -= climateEndAnimationCallback;
      projectileEvent -= projectileCallBack;
      chargeEvent -= chargeCallback;
      projectileDamageEvent -= projectileDamageBack;
      chargeDamageEvent -= chargeDamageCallback;
      shakeCameraEvent -= shakeCameraCallBack;
      bossPlayerCollEvent -= bossPlayerCollCallback;
      lightingLightEvent -= lightingLightCallback;
      captureEvent -= captureCallback;
      captureGotEvent -= captureGotCallback;
      captureEndEvent -= captureEndCallback;
      extraLifeEvent -= extraLifeCallback;
      }


      /// <summary>
      /// These callbacks do nothing; their only effect is to keep each event's invocation list
      /// non-null while this component lives.
      /// </summary>
      void screenSizeChangeCallback() {
      }

      /// <summary>
      /// The only raise method that checks for null; with no handlers, the call does nothing.
      /// </summary>
      public static void screenSizeChange()
      {
          if (screenSizeChangeEvent != null)
          {
              screenSizeChangeEvent();
          }
      }

      void blockAttack01Callback(bool block) {
      }

      /// <summary>
      /// Handlers run synchronously, in subscription order, before this returns.
      /// </summary>
      public static void blokAttack01(bool block) {
       blokAttack01Event( block);
      }



      void canPerfromSpecialCallback(bool can) {
      }

      public static void canPerfromSpecial(bool can) {
      canPerfromSpecialEvent(can);
      }




      void takeDamageCallback(Damage.Type type) {
      }

      public static void takeDamage(Damage.Type type) {
      takeDamageEvent(type);
      }




      void releaseDamaCallback() {
      }

      public static void releaseDamage() {
      releaseDamageEvent();
      }

      void bossDamageCallback(Boss.DamageType type, ushort gravity) {
      }

      public static void bossDamage( Boss.DamageType type, ushort gravity ) {
     bossDamageEvent( type,  gravity );
      }




      void gameWonCallback() {
      }

      /// <summary>
      /// WinManager starts its win cutscene from this event and ignores repeats while one is
      /// running.
      /// </summary>
      public static void gameWon() {
      gameWonEvent();
      }

      void gameLoseCallback() {
      }

      /// <summary>
      /// LoseManager starts its loss cutscene here and likewise ignores repeats while it runs.
      /// </summary>
      public static void gameLose() {
      gameLoseEvent();
      }

      void climateChangeCallback( int stage ) {
      }

      /// <summary>
      /// Handlers run in the caller's frame; Climate01 and ClimateManager both start coroutines
      /// from it, so most visible effects happen in later frames.
      /// </summary>
      public static void climateChange( int stage ) {
     climateChangeEvent( stage );
      }

      void climateEndAnimationCallback() {
      }

      /// <summary>
      /// Raised by ClimateManager when its 10 s climate cutscene ends.
      /// </summary>
      public static void climateEndAnimation() {
      climateEndAnimationEvent();
      }


    void projectileCallBack() {
     
      }

      public static void projectile() {
     projectileEvent();
      }

    void projectileDamageBack( float damage, int type ) {
     
      }

      /// <summary>
      /// The default type=0 is passed on explicitly, so handlers always receive both values.
      /// </summary>
      public static void projectileDamage(float damage, int type=0) {
     projectileDamageEvent( damage, type);
      }

    void shakeCameraCallBack( float strenght, float time ) {
     
      }

      public static void shakeCamera(float strenght, float time) {
     shakeCameraEvent( strenght,  time);
      }

    void bossPlayerCollCallback() {
     
      }

      public static void bossPlayerColl() {
     bossPlayerCollEvent();
      }

    void chargeDamageCallback( float damage ) {
     
      }

      public static void chargeDamage(float damage) {
     chargeDamageEvent( damage);
      }


      void chargeCallback() {
     
      }

      public static void charge() {
     chargeEvent();
      }

      void lightingLightCallback() {
     
      }

      public static void lightingLight() {
     lightingLightEvent();
      }

      void captureCallback() {
     
      }

      public static void capture() {
     captureEvent();
      }

      void captureGotCallback() {
     
      }

      public static void captureGot() {
     captureGotEvent();
      }

      void captureEndCallback() {
     
      }

      public static void captureEnd() {
     captureEndEvent();
      }

      void extraLifeCallback( PlayerLife.Type type, float quantity) {
     
      }

      public static void extraLife( PlayerLife.Type type, float quantity ) {
     extraLifeEvent( type, quantity  );
      }

}
