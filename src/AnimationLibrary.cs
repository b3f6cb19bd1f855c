/*
 * Loads named animation clips from Resources into a static dictionary and then serves them by
 * name. Init fills three groups: clips under AnimsMM with plain keys, the same file names under
 * AnimsMT with "Alto" added to the key, and prop clips under Props keyed by file name. Init must
 * run before GetAnimationClip, because the dictionary is null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AnimationLibrary
{ 
	/// <summary>
	/// Maps a name to a clip; only Init fills it.
	/// </summary>
	static Dictionary<string,AnimationClip> m_animations; //Dict with ressources

	 public static void Init ()
     {
        // A fresh dictionary on each Init lets a second call rebuild it instead of failing with
        // duplicate keys on Add.
        m_animations = new Dictionary<string,AnimationClip>();

		AnimationClip auxClip;
		// Resources.Load returns null when no asset matches the path, and the null is still
		// stored; GetAnimationClip then returns null for that key, just as it does for an unknown
		// name.
		auxClip = Resources.Load ("Assets/bundles/AnimsMM/IdlePelotaCarrito", typeof(AnimationClip)) as AnimationClip;
		// The key is spelled "Iddle", and callers must use this exact spelling.
		m_animations.Add ("Iddle", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/Correr", typeof(AnimationClip)) as AnimationClip;
		m_animations.Add ("Correr", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/TiroIphone", typeof(AnimationClip)) as AnimationClip;
		m_animations.Add ("Tiro", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/SuspensionDoblesIphone", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("Suspension", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/CogerPelotaCarritoIphone", typeof(AnimationClip)) as AnimationClip;
		m_animations.Add ("CogerPelota", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/Andar02", typeof(AnimationClip)) as AnimationClip;
		m_animations.Add ("Andar", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/TiroFinIphone", typeof(AnimationClip)) as AnimationClip;
		m_animations.Add ("TiroFin", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/IdleRelax", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("Relax", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMM/Trote", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("Trote", auxClip);




        // Same clip names as the group above, loaded from AnimsMT; each key has "Alto" appended,
        // so "Correr" becomes "CorrerAlto".
        auxClip = Resources.Load("Assets/bundles/AnimsMT/IdlePelotaCarrito", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("IddleAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/Correr", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("CorrerAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/TiroIphone", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("TiroAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/SuspensionDoblesIphone", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("SuspensionAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/CogerPelotaCarritoIphone", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("CogerPelotaAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/Andar02", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("AndarAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/TiroFinIphone", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("TiroFinAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/IdleRelax", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("RelaxAlto", auxClip);

        auxClip = Resources.Load("Assets/bundles/AnimsMT/Trote", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("TroteAlto", auxClip);



        // Prop clips are keyed by their own file names.
        auxClip = Resources.Load("Assets/bundles/Props/redEntra1", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("redEntra1", auxClip);

        auxClip = Resources.Load("Assets/bundles/Props/redEntra2", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("redEntra2", auxClip);

        auxClip = Resources.Load("Assets/bundles/Props/redFalla", typeof(AnimationClip)) as AnimationClip;
        m_animations.Add("redFalla", auxClip);
	}

    public static AnimationClip GetAnimationClip(string name)
    {
        // An unknown name returns null instead of throwing KeyNotFoundException.
        if (!m_animations.ContainsKey(name))
        {
            return null;
        }

        return m_animations[name];
    }
}
