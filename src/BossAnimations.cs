/*
 * Static front end for the boss's legacy Animation component. The one registered instance maps
 * each AnimationList value to a clip name, cross-fades to it, and returns the clip's real duration
 * in seconds. Unless the caller opts out, a coroutine waits out that duration and then queues
 * Idle. Awake registers the instance and halves the speed of several clips. OnDestroy clears it,
 * after which calls return 0 and play nothing.
 */
using UnityEngine;
using System.Collections;

public class BossAnimations : MonoBehaviour {
    /// <summary>
    /// Holds the BossAnimations whose Awake ran last; the static methods act only on it.
    /// </summary>
    private static BossAnimations instance = null;
    public enum AnimationList {
        Smash, SmashUp, SmashDown, Attack, Punch, PunchUp, PunchDown, Idle, Defense, Defense02, DefenseDown,
        DefenseHead, DefenseHeadUp, DefenseHeadDown, DefenseHeadLeft, DefenseHeadLeftUp, DefenseHeadLeftDown,
        DefenseHeadRight, DefenseHeadRightUp, DefenseHeadRightDown, HitLow, HitLowHead, HitHard, HitHardDown,
        TurnLeft, TurnRight, Dizzy, Scream, ScreamUp, ScreamDown, Damage01, Damage02, Defeat,
        PowerRay, Up01, Up02, Jump, Walk, Final, Capture, HandGrab, HandStinflyLose, HandStinflyWin
    }

    /// <summary>
    /// State of the clip most recently requested; its length and speed give the duration that
    /// PlayAnimation returns.
    /// </summary>
    AnimationState currentAnimation;

    void Awake() {
        instance = this;

        // Halving the speed doubles how long these clips take. PlayAnimation divides by speed, so
        // the time it returns already includes this. Each name must exist as a clip on the
        // component.
        animation["Idle"].speed = 0.5f;
        animation["Aplastar"].speed = 0.5f;
        animation["Aplastar UP"].speed = 0.5f;
        animation["Aplastar Down"].speed = 0.5f;
        animation["Ataque"].speed = 0.5f;
        animation["Puch"].speed = 0.5f;
        animation["Punch Down"].speed = 0.5f;
        animation["Punch UP"].speed = 0.5f;
        animation["Cansado Low"].speed = 0.5f;
        animation["Grito"].speed = 0.5f;
        animation["Jump"].speed = 0.5f;
        animation["FinalStage"].speed = 0.5f;

    }

    void OnDestroy() {
        instance = null;
    }

    /// <summary>
    /// Always queues a return to Idle once the clip has run.
    /// </summary>
    public static float PlayAnimation(AnimationList newAnimation) {
        return PlayAnimation(newAnimation, true);

    }

    public static float PlayAnimation(AnimationList newAnimation, bool goBackToIdle) {
        if (instance == null) {
            // With no boss registered, nothing plays and the duration is 0, so a caller waiting on
            // it does not wait.
            return 0;
        }

        // Cancels any AllowControl still pending from an earlier call, so its Idle fade cannot cut
        // into the new clip.
        instance.StopAllCoroutines();

        string newAnim;

        // Clip names must match the Animation component exactly. The default branch only catches
        // integers cast to AnimationList that match no listed value.
        switch (newAnimation) {
            case AnimationList.Smash:
                newAnim = "Aplastar";
                break;
            case AnimationList.SmashUp:
                newAnim = "Aplastar UP";
                break;
            case AnimationList.SmashDown:
                newAnim = "Aplastar Down";
                break;
            case AnimationList.Attack:
                newAnim = "Ataque";
                break;
            case AnimationList.Capture:
                newAnim = "Capture";
                break;
            case AnimationList.HandGrab:
                newAnim = "OpenCloseHand";
                break;
            case AnimationList.HandStinflyLose:
                newAnim = "StinflyLose";
                break;
            case AnimationList.HandStinflyWin:
                newAnim = "StinflyWin";
                break;
            case AnimationList.Punch:
                newAnim = "Puch";
                break;
            case AnimationList.PunchUp:
                newAnim = "Punch UP";
                break;
            case AnimationList.PunchDown:
                newAnim = "Punch Down";
                break;
            case AnimationList.Idle:
                newAnim = "Idle";
                break;
            case AnimationList.Defense:
                newAnim = "Defensa";
                break;
            case AnimationList.Defense02:
                newAnim = "Defensa V2";
                break;
            case AnimationList.DefenseDown:
                newAnim = "Defensa Down";
                break;
            case AnimationList.DefenseHead:
                newAnim = "Defensa Head";
                break;
            case AnimationList.DefenseHeadUp:
                newAnim = "Defensa Head UP";
                break;
            case AnimationList.DefenseHeadDown:
                newAnim = "Defensa Head";
                break;
            case AnimationList.DefenseHeadLeft:
                newAnim = "Defensa Left Head";
                break;
            case AnimationList.DefenseHeadLeftUp:
                newAnim = "Defensa Left Head UP";
                break;
            case AnimationList.DefenseHeadLeftDown:
                newAnim = "Defensa Ledt Down";
                break;
            case AnimationList.DefenseHeadRight:
                newAnim = "Defensa Right Head";
                break;
            case AnimationList.DefenseHeadRightUp:
                newAnim = "Defensa Right Head UP";
                break;
            case AnimationList.DefenseHeadRightDown:
                newAnim = "Defensa Right Down";
                break;
            case AnimationList.HitLow:
                newAnim = "Golpe suave";
                break;
            case AnimationList.HitLowHead:
                newAnim = "Golpe Head";
                break;
            case AnimationList.HitHard:
                newAnim = "Golpe Fuerte";
                break;
            case AnimationList.HitHardDown:
                newAnim = "Golpe Fuerte Down";
                break;
            case AnimationList.TurnLeft:
                newAnim = "Turn Left";
                break;
            case AnimationList.TurnRight:
                newAnim = "Turn Rigth";
                break;
            case AnimationList.Dizzy:
                newAnim = "Aturdido";
                break;
            case AnimationList.Scream:
                newAnim = "Grito";
                break;
            case AnimationList.ScreamUp:
                newAnim = "Grito UP";
                break;
            case AnimationList.ScreamDown:
                newAnim = "Grito Down";
                break;
            case AnimationList.Damage01:
                newAnim = "Cansado Low";
                break;
            case AnimationList.Damage02:
                newAnim = "Cansado Hard";
                break;
            case AnimationList.Defeat:
                newAnim = "Vencido";
                break;
            case AnimationList.PowerRay:
                newAnim = "Rayo";
                // Stops every playing clip first, so this clip fades in from rest instead of
                // blending out of the current pose.
                instance.animation.Stop();
                break;
            case AnimationList.Up01:
                newAnim = "Levantarse v1";
                break;
            case AnimationList.Up02:
                newAnim = "Levantarse V2";
                break;
            case AnimationList.Jump:
                newAnim = "Jump";
                break;
            case AnimationList.Walk:
                newAnim = "Walk";
                break;
            case AnimationList.Final:
                newAnim = "FinalStage";
                break;
            default:
                newAnim = "Idle";
                break;
        }
        instance.currentAnimation = instance.animation[newAnim];
        instance.animation.CrossFade(newAnim);

        // Real-time length. For example, a 2 s clip at speed 0.5 takes 4 s.
        float time = instance.currentAnimation.length / instance.currentAnimation.speed;
        if (goBackToIdle) {

            // Started on the instance, so the StopAllCoroutines call at the top of the next
            // PlayAnimation can cancel it.
            instance.StartCoroutine(instance.AllowControl(time));
        }
        return time;
    }

    IEnumerator AllowControl(float time) {
        yield return new WaitForSeconds(time);

        // CompleteOthers holds the 0.3 s fade to Idle until every other playing clip has stopped.
        animation.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
    }
}
