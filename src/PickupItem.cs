/*
 * A pooled collectible that resets itself on every enable. Awake caches the item renderers with
 * their starting enabled states, the trail emission rate and the animation, and OnEnable restores
 * them so a reused item looks fresh. A trigger from the player counts toward PickupItemManager's
 * shared streak, adds stars to GameState and plays a sound at the manager's pitch. A trigger from
 * a Vacuum credits the stars to that vacuum instead. Both kinds of trigger hide the renderers,
 * stop the trail and raise PickedUp. DoubleUp shows a collected item again with its multiply
 * animation.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PickupItem : WorldItem
{
    public int pointsWorth = 1;
    public bool canDoubleUp = true;
    public string audioName = "pickupStar";
    public bool useManagerPitch = true;
    public PickupItemType pickupType;

    public Transform[] items;
    /// <summary>
    /// Set on the first qualifying trigger, so a second contact before the next OnEnable adds
    /// nothing.
    /// </summary>
    public bool wasPickedUp;
    public Animation anim;
    public bool startAnimAtRandomTime;

    public ParticleSystem vfx;
    public ParticleSystem trailVfx;
    public MoveToCharacter moveToCharacter;

    public event EventHandler PickedUp;

	protected AudioSource audio;
    private Renderer[] itemRenderers;
    private bool[] initialRenderStates;
    /// <summary>
    /// Keeping the EmissionModule struct is enough, because its setters act on the particle system
    /// it came from.
    /// </summary>
    private ParticleSystem.EmissionModule trailVfxEmmiter;
    private float trailVfxRate;
    private string animName;

    protected override void Awake()
    {
        base.Awake();

        audio = GetComponent<AudioSource>();
        itemType = ItemType.Score;

        // Get the item renderers and the initial renderer states
        if (items.Length > 0)
        {
            itemRenderers = new Renderer[items.Length];
            initialRenderStates = new bool[items.Length];

            for (int i = 0; i < items.Length; i++)
            {
                itemRenderers[i] = items[i].GetComponent<Renderer>();
                initialRenderStates[i] = itemRenderers[i].enabled;
            }
        }

        if (vfx == null)
            vfx = GetComponentInChildren<ParticleSystem>();

        if (anim == null)
            anim = GetComponent<Animation>();

        if (trailVfx != null)
        {
            trailVfxEmmiter = trailVfx.emission;
            trailVfxRate = trailVfxEmmiter.rateOverTimeMultiplier;
        }

        if (moveToCharacter == null)
            moveToCharacter = GetComponentInChildren<MoveToCharacter>();

        // only play the pickup vfx when not running
        if (vfx != null && !Singlet<GameState>.Instance.gameStarted)
        {
            vfx.Play();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (wasPickedUp) return;

        // touched by the player
        if (other.CompareTag("Player"))
        {
            // Only player pickups feed the streak; items taken by a Vacuum do not.
            PickupItemManager.AddToStreak();

            if (vfx != null)
                vfx.Play();

            if (trailVfx != null)
                trailVfxEmmiter.rateOverTimeMultiplier = 0f;

            wasPickedUp = true;
            ToggleItemRenderers(false);

			Singlet<GameState>.Instance.AddStar(pointsWorth);

            if (useManagerPitch)
            {
                // audioPitch rises with each streak pickup, so a quick run of stars sounds higher
                // and higher.
                MasterAudio.PlaySound3DAtTransformAndForget(audioName, transform, 1, PickupItemManager.audioPitch);
            }
            else
            {
                MasterAudio.PlaySound3DAtTransformAndForget(audioName, transform);
            }

            if (PickedUp != null)
                PickedUp();
        }
        // destroyed by a magnet
        else if (other.CompareTag("Vacuum"))
        {
            if (vfx != null)
                vfx.Play();

            wasPickedUp = true;
            ToggleItemRenderers(false);
            // The Vacuum receives the points instead of GameState, and no sound is played on this
            // path.
            other.GetComponent<Vacuum>().AddStar(pointsWorth);

            if (trailVfx != null)
                trailVfxEmmiter.rateOverTimeMultiplier = 0f;

            if (PickedUp != null)
                PickedUp();
        }
    }

    private void PlaySoundRandomPitch()
    {
        MasterAudio.PlaySound3DAtTransformAndForget("pickupStar", transform, 1, UnityEngine.Random.Range(1.2f, 2.0f));
    }

    void OnEnable()
    {
        wasPickedUp = false;

        if (itemRenderers != null)
        {
            for (int i = 0; i < itemRenderers.Length; i++)
            {
                // Restores the states recorded in Awake instead of forcing renderers on, so parts
                // that start hidden stay hidden.
                itemRenderers[i].enabled = initialRenderStates[i]; // reset the renderers
            }
        }

        if (audio != null)
            audio.pitch = 1f;

        if (trailVfx != null)
            trailVfxEmmiter.rateOverTimeMultiplier = trailVfxRate;

        if (anim != null)
        {
            anim.enabled = true;
            anim.Play(PlayMode.StopAll);

            // The name is read once, from whichever state is playing after anim.Play, and reused
            // on later enables.
            if (string.IsNullOrEmpty(animName))
                animName = CurrentAnimationName();

            // A random start time keeps neighbouring items from animating in step.
            if (startAnimAtRandomTime && !string.IsNullOrEmpty(animName))
                anim[animName].normalizedTime = UnityEngine.Random.Range(0f, 1f);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Rigidbody rb = GetComponent<Rigidbody>();

        if (rb != null)
        {
            // Any Rigidbody is made kinematic with no gravity again before the item is next
            // enabled.
            rb.isKinematic = true;
            rb.useGravity = false;
        }

        if (moveToCharacter != null)
            moveToCharacter.Reset();
    }

    public void ToggleItemRenderers(bool enable)
    {
        if (itemRenderers != null)
        {
            for (int i = 0; i < itemRenderers.Length; i++)
            {
                itemRenderers[i].enabled = enable;
            }
        }
    }

    public void DoubleUp()
    {
        if (canDoubleUp)
        {
            // The renderers were hidden on pickup, so they are shown again for the multiply
            // animation, which then hands over to the looping one.
            ToggleItemRenderers(true);

            if (anim != null)
            {
                anim.Play("starCoinMultiply", PlayMode.StopAll);
                anim.PlayQueued("starCoinMultiLoop");
            }

            if (vfx != null)
                vfx.Play();

            MasterAudio.PlaySound3DAtTransformAndForget("starPop", transform, 1, UnityEngine.Random.Range(0.9f, 1.2f));
        }
    }

    private string CurrentAnimationName()
    {
        // When you enumerate an Animation, you iterate AnimationStates. You can change the iteration order by using: Animation.playAutomatically = false; Animation.PlayQueued. 
        // The order of playing animations will be PlayQueued.

        foreach (AnimationState state in anim)
        {
            // Returns the first enumerated state that is playing, or null when none is.
            if (anim.IsPlaying(state.name))
            {
                return state.name;
            }
        }

        return null;
    }

    public void PlayAnimInPlace(string animName)
    {
        // Moves the whole hierarchy so that its root sits at this item's current world position
        // before the animation starts.
        transform.root.position = transform.position;
        anim.Play(animName, PlayMode.StopAll);
    }

    public delegate void EventHandler();
}
