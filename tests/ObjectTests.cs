/*
 * Checks single game scripts outside any scene: each is built with Build on fresh objects, wired
 * by hand, then driven by EngineHost.Run for time and by SendMessage with a Collider or Collision
 * for physics events. Covered are story panels, trigger and wake zones, blade targeting and
 * throwing, fire damage, fades, timers, cutscene animators, the HUD and the radar. Several scripts
 * meet only through static state that GameTest resets: GameManager's level flags and range list,
 * DistanceCalculator.Cur_Enemy, CompanionDistance and Radar's two lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectTests : GameTest
{
    // An object that takes fire damage, as the player's health script does.
    class Victim : MonoBehaviour
    {
        public List<Damage> hits = new List<Damage>();
        void TakeDamage(Damage damage) => hits.Add(damage);
    }

    /// <summary>
    /// Both halves start inactive, so any shown later was shown by the fade.
    /// </summary>
    static Fade NewFade() => Build<Fade>(f => { f.FadeIn = Obj("FadeIn", false); f.FadeOut = Obj("FadeOut", false); });

    /// <summary>
    /// An active object with the given tag and a Collider, to pass in trigger messages.
    /// </summary>
    static Collider Tagged(string tag, string name = "Other")
    {
        GameObject obj = Obj(name);
        obj.tag = tag;
        return obj.AddComponent<Collider>();
    }

    /// <summary>
    /// Two short lines, Hi and Go, keep the typing steps few; show becomes the panel's
    /// ObjectToActivate and winTrigger picks the ending.
    /// </summary>
    static AutoType Story(bool winTrigger, params GameObject[] show) => Build<AutoType>(s =>
    {
        s.Story = new[] { "Hi", "Go" };
        s.txt = Obj().AddComponent<Text>();
        s.Current_Text = Obj().AddComponent<Text>();
        s.NextBtn = Obj("Next");
        s.ObjectToActivate = show;
        s.ObjectToDeActivate = new[] { Obj("Hud") };
        s.ImageToActivate = new[] { Obj().AddComponent<Image>() };
        s.ObjectAfterFade = Obj("AfterFade", false);
        s.Objective = "Find the key";
        s.WinTrigger = winTrigger;
    });

    [Fact]
    public void StoryPanelTypesEachLineThenShowsTheObjective()
    {
        Fade fade = NewFade();
        AutoType story = Story(false, fade.gameObject);
        // Starting, the panel hides its ObjectToActivate, disables its images and types the first
        // letter at once; each further letter takes 0.05 seconds, and Next appears one step after
        // the last letter, at 0.1 seconds for Hi.
        Assert.False(fade.gameObject.activeSelf);
        Assert.False(story.ImageToActivate[0].enabled);
        Assert.Equal("H", story.txt.text);
        Assert.False(story.NextBtn.activeSelf);
        EngineHost.Run(0.05f);
        Assert.Equal("Hi", story.txt.text);
        Assert.False(story.NextBtn.activeSelf);
        EngineHost.Run(0.05f);
        Assert.True(story.NextBtn.activeSelf);
        story.Btn_Next();
        // Next types the second line in the same two steps.
        EngineHost.Run(0.05f, 2);
        Assert.Equal("Go", story.txt.text);
        // Next on the last line ends the story: the fade shows with ObjectAfterFade to activate,
        // images are enabled, the HUD is hidden, the objective text is set and the panel hides
        // itself.
        story.Btn_Next();
        Assert.True(fade.gameObject.activeSelf);
        Assert.Same(story.ObjectAfterFade, fade.ActivateObject);
        Assert.True(story.ImageToActivate[0].enabled);
        Assert.False(story.ObjectToDeActivate[0].activeSelf);
        Assert.Equal("Find the key", story.Current_Text.text);
        Assert.False(story.gameObject.activeSelf);
    }

    [Fact]
    public void StoryPanelWithWinTriggerCompletesTheLevelAfterTheLastLine()
    {
        GameObject shown = Obj("Shown");
        AutoType story = Story(true, shown);
        EngineHost.Run(0.05f, 2);
        story.Btn_Next();
        EngineHost.Run(0.05f, 2);
        story.Btn_Next();
        // With WinTrigger the last Next completes the level instead: shown stays hidden and the
        // panel stays up.
        Assert.True(GameManager.Level_Complete);
        Assert.False(shown.activeSelf);
        Assert.True(story.gameObject.activeSelf);
    }

    [Fact]
    public void CutSceneStoryTypesEachLineThenTogglesItsObjects()
    {
        GameObject shown = Obj("Shown", false), hidden = Obj("Hidden");
        CutSceneStory story = Build<CutSceneStory>(s =>
        {
            s.Story = new[] { "Ab", "C" };
            s.txt = Obj().AddComponent<Text>();
            s.ObjectsToActivate = new[] { shown };
            s.ObjectsToDeActivate = new[] { hidden };
        });
        // Ab takes two steps; the next line comes within the following second, and a one-letter
        // line is whole at once, yet the objects toggle only 0.05 seconds after it.
        EngineHost.Run(0.05f, 2);
        Assert.Equal("Ab", story.txt.text);
        EngineHost.Run(1);
        Assert.Equal("C", story.txt.text);
        Assert.False(shown.activeSelf);
        EngineHost.Run(0.05f);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
    }

    [Fact]
    public void TriggerZoneTogglesItsObjectsAndDestroysItself()
    {
        Fade fade = NewFade();
        // The fade starts inactive so that showing it is the zone's doing.
        fade.gameObject.SetActive(false);
        GameObject hidden = Obj("Hidden"), after = Obj("After", false);
        Image image = Obj().AddComponent<Image>();
        TriggerSystem zone = Build<TriggerSystem>(t =>
        {
            t.Tag = "Player";
            t.ObjectsToActivate = new[] { fade.gameObject };
            t.ObjectsToDeactivate = new[] { hidden };
            t.Img = new[] { image };
            t.ObjectAfterFade = after;
            t.ToDestroy = true;
        });
        // A Player entry shows the fade with After to activate, hides the listed object, disables
        // the image, and the zone is gone once the frame ends, as ToDestroy asks.
        zone.SendMessage("OnTriggerEnter", Tagged("Player"));
        Assert.True(fade.gameObject.activeSelf);
        Assert.Same(after, fade.ActivateObject);
        Assert.False(hidden.activeSelf);
        Assert.False(image.enabled);
        EngineHost.Run(0);
        Assert.True(zone == null);
    }

    [Fact]
    public void WinTriggerCompletesTheLevelAndLeavesItsListsAlone()
    {
        GameObject shown = Obj("Shown", false);
        TriggerSystem zone = Build<TriggerSystem>(t =>
        {
            t.Tag = "Player";
            t.WinTrigger = true;
            t.ObjectsToActivate = new[] { shown };
        });
        zone.SendMessage("OnTriggerEnter", Tagged("Player"));
        Assert.True(GameManager.Level_Complete);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void ObjectsOfOtherTagsTriggerNothing()
    {
        GameObject shown = Obj("Shown", false), prompt = Obj("Prompt", false), enemy = Obj("Enemy", false);
        // This collider carries a tag none of the scripts watch for.
        Collider other = Tagged("Untagged", "Walker");
        TriggerSystem zone = Build<TriggerSystem>(t => { t.Tag = "Player"; t.ObjectsToActivate = new[] { shown }; t.ToDestroy = true; });
        OnCollision collision = Build<OnCollision>(c => c.Prompt = prompt);
        ActivateEnemy wake = Build<ActivateEnemy>(a => { a.ObjectToactivate = enemy; a.Enter = a.Exit = true; });
        Victim victim = other.gameObject.AddComponent<Victim>();
        FireHurt fire = Build<FireHurt>(f => f.tags.Add("Player"));
        Build<EnemyVisiblity>(e => { }).SendMessage("OnTriggerEnter", other);
        zone.SendMessage("OnTriggerEnter", other);
        collision.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
        wake.SendMessage("OnTriggerEnter", other);
        wake.SendMessage("OnTriggerExit", other);
        fire.SendMessage("OnTriggerEnter", other);
        // After every message and a frame: the zone survives, nothing is shown, no damage lands
        // and the range list stays empty.
        EngineHost.Run(0);
        Assert.False(zone == null);
        Assert.False(shown.activeSelf || prompt.activeSelf || enemy.activeSelf);
        Assert.Empty(victim.hits);
        Assert.Empty(GameManager.EnemiesInRange);
    }

    [Fact]
    public void EnemyZoneWakesItsEnemyAndUpdatesTheMapMarkers()
    {
        GameObject area = Obj("Area"), enemy = Obj("Enemy", false), player = Obj("PlayerCollider");
        // The enemy stands at (4,0,2); on the first frame the entry zone moves onto it.
        enemy.transform.position = new Vector3(4, 0, 2);
        area.AddComponent<MapMarker>().show();
        enemy.AddComponent<MapMarker>();
        ActivateEnemy Zone(bool enter) => Build<ActivateEnemy>(a =>
        {
            a.transform.parent = area.transform;
            a.gameObject.AddComponent<MapMarker>().show();
            a.ObjectToactivate = enemy;
            a.Enter = enter;
            a.Exit = !enter;
        });
        ActivateEnemy entry = Zone(true), exit = Zone(false);
        EngineHost.Run(0);
        Assert.Equal(enemy.transform.position, entry.transform.position);
        // Entry wakes the enemy, then the zone hides itself and leaves the radar.
        entry.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        Assert.True(enemy.activeSelf);
        Assert.False(entry.gameObject.activeSelf);
        Assert.DoesNotContain(entry.gameObject, Radar.radarObjects);
        enemy.SetActive(false);
        // Exit wakes the enemy again, puts it on the radar and hides the parent area, taking it
        // off the radar.
        exit.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        Assert.True(enemy.activeSelf);
        Assert.Contains(enemy, Radar.radarObjects);
        Assert.False(area.activeSelf);
        Assert.DoesNotContain(area, Radar.radarObjects);
    }

    [Fact]
    public void BladeFliesAtTheNearestEnemyInRange()
    {
        GameObject far = Obj("Far"), near = Obj("Near");
        far.transform.position = new Vector3(0, 0, 10);
        near.transform.position = new Vector3(5, 0, 0);
        GameManager.EnemiesInRange.AddRange(new[] { far, near });
        // The built objects stand at the origin: near lies 5 away and far 10, and near is also
        // closer to the companion at (3,4,0), so it is picked and the look script faces +x.
        Build<DistanceCalculator>(d => { d.Companion = Obj("Companion"); d.Companion.transform.position = new Vector3(3, 4, 0); });
        LookAtEnemy look = Build<LookAtEnemy>(l => { });
        GameObject blade = Obj("Blade");
        blade.AddComponent<Rigidbody>();
        ThrowingBlade thrower = Build<ThrowingBlade>(t => { t.ThrowingArm = Obj("Arm"); t.Blade = blade; });
        EngineHost.Run(0);
        Assert.Same(near, DistanceCalculator.Cur_Enemy);
        Assert.Equal(5, CompanionDistance.Value);
        Assert.Equal(new Vector3(1, 0, 0), look.transform.forward);
        // The thrown copy faces the target and moves at 100 along that direction. Renaming it
        // shows that a second throw before EndThrowBlade makes no new copy, and one after it does.
        thrower.StartThrowBlade();
        GameObject thrown = GameObject.Find("Blade(Clone)");
        Assert.Equal(new Vector3(1, 0, 0), thrown.transform.forward);
        Assert.Equal(new Vector3(100, 0, 0), thrown.GetComponent<Rigidbody>().velocity);
        thrown.name = "First";
        thrower.StartThrowBlade();
        Assert.Null(GameObject.Find("Blade(Clone)"));
        thrower.EndThrowBlade();
        thrower.StartThrowBlade();
        Assert.NotNull(GameObject.Find("Blade(Clone)"));
    }

    [Fact]
    public void WithNoEnemyInRangeThereIsNoTargetAndTheBladeGetsNoPush()
    {
        // A target is set first to show the first frame with an empty range list clears it; the
        // blade then leaves with zero velocity.
        DistanceCalculator.Cur_Enemy = Obj("Gone");
        Build<DistanceCalculator>(d => d.Companion = Obj("Companion"));
        GameObject blade = Obj("Blade");
        blade.AddComponent<Rigidbody>();
        ThrowingBlade thrower = Build<ThrowingBlade>(t => { t.ThrowingArm = Obj("Arm"); t.Blade = blade; });
        EngineHost.Run(0);
        Assert.Null(DistanceCalculator.Cur_Enemy);
        thrower.StartThrowBlade();
        Assert.Equal(new Vector3(), GameObject.Find("Blade(Clone)").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void FireLightsAndHurtsUntilTheObjectLeaves()
    {
        GameObject fire = Obj("Fire", false), first = Obj("FirstFire", false);
        Build<ActivateFire>(a => a.Fire = fire).Activate();
        Assert.True(fire.activeSelf);
        Build<InitialFire>(i => i.FirstFire = first);
        // The first fire shows at 15 seconds, not at 14.9.
        EngineHost.Run(14.9f);
        Assert.False(first.activeSelf);
        EngineHost.Run(0.1f);
        Assert.True(first.activeSelf);

        FireHurt hurt = Build<FireHurt>(f => { f.tags.Add("Player"); f.transform.position = new Vector3(1, 2, 3); });
        Collider player = Tagged("Player");
        Victim victim = player.gameObject.AddComponent<Victim>();
        // Entry hurts at once, with the fire's transform as sender and its position (1,2,3) as hit
        // point; another hit follows every 1.5 seconds while the object stays.
        hurt.SendMessage("OnTriggerEnter", player);
        Assert.Same(hurt.transform, victim.hits.Single().sender);
        Assert.Equal(new Vector3(1, 2, 3), victim.hits[0].hitPosition);
        EngineHost.Run(1.5f);
        Assert.Equal(2, victim.hits.Count);
        Collider stays = Tagged("Player", "Stays");
        Victim staying = stays.gameObject.AddComponent<Victim>();
        hurt.SendMessage("OnTriggerEnter", stays);
        hurt.SendMessage("OnTriggerExit", player);
        // After the player leaves its count stays at 2; the newcomer gets one hit on entry and one
        // each step, 4 in all.
        EngineHost.Run(1.5f, 3);
        Assert.Equal(2, victim.hits.Count);
        Assert.Equal(4, staying.hits.Count);
    }

    [Fact]
    public void FadesAndTimersRunTheirCourse()
    {
        GameObject target = Obj("Target", false), shown = Obj("Shown", false), hidden = Obj("Hidden");
        Fade fade = NewFade();
        fade.ActivateObject = target;
        CutSceneFade cut = Build<CutSceneFade>(c =>
        {
            c.FadeIn = Obj("In", false);
            c.FadeOut = Obj("Out", false);
            c.ObjectToactivate = new[] { shown };
            c.ObjectToDeactivate = new[] { hidden };
        });
        AutoDeactivate timer = Build<AutoDeactivate>(a => { a.Time = 3; a.ObjectToActivate = Obj("Next", false); });
        // Both fades show their fade-in on enabling; at 2 seconds they swap to fade-out and toggle
        // their objects; the 3-second timer shows Next and hides itself, and at 4 both fades hide
        // themselves.
        Assert.True(fade.FadeIn.activeSelf && cut.FadeIn.activeSelf);
        EngineHost.Run(2);
        Assert.False(fade.FadeIn.activeSelf || cut.FadeIn.activeSelf);
        Assert.True(target.activeSelf && shown.activeSelf && fade.FadeOut.activeSelf && cut.FadeOut.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.False(timer.ObjectToActivate.activeSelf);
        EngineHost.Run(1);
        Assert.True(timer.ObjectToActivate.activeSelf);
        Assert.False(timer.gameObject.activeSelf);
        EngineHost.Run(1);
        Assert.False(fade.gameObject.activeSelf || cut.gameObject.activeSelf);

        // Enabled again, the fade activates nothing a second time and the timer counts from the start.
        target.SetActive(false);
        fade.gameObject.SetActive(true);
        timer.gameObject.SetActive(true);
        // Two seconds in, the timer is still up; it hides at 3, the same span as before.
        EngineHost.Run(2);
        Assert.False(target.activeSelf);
        Assert.True(timer.gameObject.activeSelf);
        EngineHost.Run(1);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void CutSceneAnimationsToggleTheirObjectsAndAnimators()
    {
        GameObject shown = Obj("Shown", false), hidden = Obj("Hidden");
        // AnimEnd toggles the lists at once, with no timing.
        Build<CutSceneAnim>(c => { c.ObjectToactivate = new[] { shown }; c.ObjectToDeactivate = new[] { hidden }; }).AnimEnd();
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);

        Animator other = Obj().AddComponent<Animator>();
        other.enabled = false;
        // The listed animator starts disabled so that enabling it can only come from AnimStop.
        CutSceneAnimator animator = Build<CutSceneAnimator>(c => { c.gameObject.AddComponent<Animator>(); c.AnimSpeed = 0.5f; c.AnimToPlay = new[] { other }; });
        CutSceneAnimEvent animEvent = Build<CutSceneAnimEvent>(c => { c.gameObject.AddComponent<Animator>(); c.EventName = "Blend"; c.Value = 1; c.WaitTime = 2; });
        CutSceneStopAnim stop = Build<CutSceneStopAnim>(c => { c.gameObject.AddComponent<Animator>(); c.TimeToStop = 3; });
        EngineHost.Run(0);
        // The first frame applies AnimSpeed; Initial disables the script's own animator, and
        // AnimStop disables it again while enabling the listed ones.
        Assert.Equal(0.5f, animator.GetComponent<Animator>().speed);
        animator.Initial();
        Assert.False(animator.GetComponent<Animator>().enabled);
        animator.GetComponent<Animator>().enabled = true;
        animator.AnimStop();
        Assert.False(animator.GetComponent<Animator>().enabled);
        Assert.True(other.enabled);
        EngineHost.Run(2);
        // At 2 seconds the event sets Blend to Value; the stopper keeps speed 1 until its 3
        // seconds pass, then sets 0.
        Assert.Equal(1, animEvent.GetComponent<Animator>().GetFloat("Blend"));
        Assert.Equal(1, stop.GetComponent<Animator>().speed);
        EngineHost.Run(1);
        Assert.Equal(0, stop.GetComponent<Animator>().speed);
    }

    [Fact]
    public void HudShowsFpsDistanceSpritesHintsAndMinimap()
    {
        FPSDisplay fps = Build<FPSDisplay>(f => f.DisplayText = f.gameObject.AddComponent<Text>());
        CompanionDistance distance = Build<CompanionDistance>(c => c.DistanceBar = Obj().AddComponent<Image>());
        Hints_ hints = Build<Hints_>(h => h.Hints = new[] { Obj("Hint0"), Obj("Hint1"), Obj("Hint2") });
        GameObject firstHint = hints.Hints.Single(h => h.activeSelf);
        Build<GUIManager>(g => g.MiniMapTexture = new RenderTexture { name = "Minimap" });
        CompanionDistance.Value = 5;
        CompanionDistance.UpdateValue = true;
        // Three seconds let the FPS text fill in, the distance bar take Value 5 as a fill of 0.5
        // and clear UpdateValue, and the hint change to another of the three.
        EngineHost.Run(3);
        Assert.Matches(new Regex("^FPS is : [0-9.]+$"), fps.DisplayText.text);
        Assert.Equal(0.5f, distance.DistanceBar.fillAmount);
        Assert.False(CompanionDistance.UpdateValue);
        Assert.NotSame(firstHint, hints.Hints.Single(h => h.activeSelf));
        // With one inactive hint, that hint is activated.
        Assert.True(Build<Hints_>(h => h.Hints = new[] { Obj("OnlyHint", false) }).Hints[0].activeSelf);
        Build<Hints_>(h => { });
        // The minimap is drawn once over the whole run, at a fixed rectangle.
        Assert.Single(Regex.Matches(Log, @"DrawTexture Minimap at \(x:76\.80, y:270\.00, width:249\.60, height:237\.60\)"));

        ChangeSprite change = Build<ChangeSprite>(c => { c.Sword = new Sprite(); c.Punch = new Sprite(); c.Img = Obj().AddComponent<Image>(); });
        // Each press swaps the image between the two sprites, starting on Sword.
        change.Change_Btn();
        Assert.Same(change.Sword, change.Img.sprite);
        change.Change_Btn();
        Assert.Same(change.Punch, change.Img.sprite);
        change.Change_Btn();
        Assert.Same(change.Sword, change.Img.sprite);
    }

    [Fact]
    public void RadarSortsMarkedObjectsByRange()
    {
        GameObject near = Obj("Near"), far = Obj("Far");
        far.transform.position = new Vector3(0, 0, 20);
        near.transform.position = new Vector3(0, 0, 5);
        // With range 10, near at 5 goes on the radar list and far at 20 on the border list.
        Build<Radar>(r => { r.Player = Obj("Player").transform; r.Range = 10; });
        near.AddComponent<MapMarker>().show();
        far.AddComponent<MapMarker>().show();
        EngineHost.Run(0);
        Assert.Equal(new[] { near }, Radar.radarObjects);
        Assert.Equal(new[] { far }, Radar.borderObjects);
        // Hiding a marker drops it from the radar list; an object with OnDestroy leaves the border
        // list when deactivated.
        near.GetComponent<MapMarker>().hide();
        Assert.Empty(Radar.radarObjects);
        far.AddComponent<OnDestroy>();
        far.SetActive(false);
        Assert.Empty(Radar.borderObjects);
    }

    [Fact]
    public void PlayerCollisionShowsThePrompt()
    {
        OnCollision collision = Build<OnCollision>(c => c.Prompt = Obj("Prompt", false));
        // A collision with a Player-tagged object shows the prompt, while the untagged walker
        // earlier showed none.
        collision.SendMessage("OnCollisionEnter", new Collision(Tagged("Player").gameObject));
        Assert.True(collision.Prompt.activeSelf);
    }
}
