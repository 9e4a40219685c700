/*
 * Spawns particle effects and keeps track of some of them so they can be destroyed later. Init
 * must run first, because it sets the sound component, the slot count and the tracking array that
 * the other methods use. PlayBoom creates a random prefab from boomPrefabs at a world position and
 * stores it in the slot given by digit. It then starts the effect's particle system, plays sound
 * effect 1 and sweeps out finished effects. Bombing loads a prefab from Resources by a numeric
 * type code and hands it back untracked. CleanUpBooms removes tracked effects that have finished,
 * and DestoryBooms removes every tracked effect.
 */
using System;

[Serializable]
public class BoomScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The pool PlayBoom picks from. It must hold at least one prefab, or the random index has
    /// nothing to select.
    /// </summary>
    public UnityEngine.GameObject[] boomPrefabs;

    /// <summary>
    /// Holds one effect per digit slot. A second PlayBoom with the same digit overwrites the
    /// reference, so the earlier object is no longer reached by either sweep.
    /// </summary>
    private UnityEngine.GameObject[] booms;

    /// <summary>
    /// Loop bound for both sweeps; Init sets it to the same value as the length of booms.
    /// </summary>
    private int size;

    private SoundEngine soundEngine;

    /// <summary>
    /// Sets up shared state, so it is a precondition for every other method except Bombing. The
    /// value s fixes the valid digit range: Init(10) allows digits 0 to 9.
    /// </summary>
    public virtual void Init(int s)
    {
        // Looks up SoundEngine on this same GameObject by type name. If that component is missing
        // the result is null, and PlayBoom will fail at the sound call.
        soundEngine = (SoundEngine)GetComponent("SoundEngine");
        size = s;
        booms = new UnityEngine.GameObject[size];
    }

    public virtual void PlayBoom(UnityEngine.Vector3 pos, int digit)
    {
        // The integer Random.Range excludes its upper bound, so the index always falls between 0
        // and Length - 1.
        booms[digit] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(boomPrefabs[UnityEngine.Random.Range(0, boomPrefabs.Length)]);
        booms[digit].transform.position = pos;
        ((UnityEngine.ParticleSystem)booms[digit].GetComponent(typeof(UnityEngine.ParticleSystem))).Play();
        // Plays sound effect index 1 for every boom.
        soundEngine.PlaySoundEffects(1);
        // Sweeps after each spawn, so finished effects are removed only when another boom plays or
        // DestoryBooms runs.
        CleanUpBooms();
    }

    /// <summary>
    /// Maps a type code to a prefab under Resources/Prefabs and creates it at the position with no
    /// rotation. Code 3 and any code outside 0 to 29 match no case, so the method returns null for
    /// them. Case order does not matter, since a switch matches by value.
    /// </summary>
    public virtual UnityEngine.GameObject Bombing(int type, UnityEngine.Vector3 position)
    {
        UnityEngine.GameObject bombObj = null;
        switch (type)
        {
            case 0:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BoomEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 1:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/dashes"), position, UnityEngine.Quaternion.identity);
                break;
            case 2:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/flame"), position, UnityEngine.Quaternion.identity);
                break;
            case 4:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/shockwave"), position, UnityEngine.Quaternion.identity);
                break;
            case 5:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/squirl"), position, UnityEngine.Quaternion.identity);
                break;
            case 6:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/shine11"), position, UnityEngine.Quaternion.identity);
                break;
            case 7:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/surprise"), position, UnityEngine.Quaternion.identity);
                break;
            case 8:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/PuzzleEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 9:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/StarsEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 10:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/SquirlBoxEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 11:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/PubbleBoxEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 12:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/alphaBomb_1"), position, UnityEngine.Quaternion.identity);
                break;
            case 13:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/alphaBomb_2"), position, UnityEngine.Quaternion.identity);
                break;
            case 14:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/alphaBomb_3"), position, UnityEngine.Quaternion.identity);
                break;
            case 15:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/alphaBomb_4"), position, UnityEngine.Quaternion.identity);
                break;
            case 16:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/heartBomb"), position, UnityEngine.Quaternion.identity);
                break;
            case 17:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/universeBomb"), position, UnityEngine.Quaternion.identity);
                break;
            case 19:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/waterBomb"), position, UnityEngine.Quaternion.identity);
                break;
            case 18:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/cellBomb"), position, UnityEngine.Quaternion.identity);
                break;
            case 20:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombCells"), position, UnityEngine.Quaternion.identity);
                break;
            case 21:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombDouble"), position, UnityEngine.Quaternion.identity);
                break;
            case 22:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombFlame"), position, UnityEngine.Quaternion.identity);
                break;
            case 24:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombPuzzle"), position, UnityEngine.Quaternion.identity);
                break;
            case 23:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombHearts"), position, UnityEngine.Quaternion.identity);
                break;
            case 25:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/BigBombRose"), position, UnityEngine.Quaternion.identity);
                break;
            case 26:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/RainEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 27:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/FallingStarsEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 28:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/FallingHeartsEffect"), position, UnityEngine.Quaternion.identity);
                break;
            case 29:
                bombObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/FallingBallsEffect"), position, UnityEngine.Quaternion.identity);
                break;
        }

        // The object is not stored in booms, so the caller owns its lifetime.
        return bombObj;
    }

    /// <summary>
    /// Destroys each tracked effect whose particle system is no longer alive. Destroy takes effect
    /// at the end of the frame and the slot keeps its reference. Unity's overloaded == then treats
    /// the destroyed object as null, so later sweeps skip that slot.
    /// </summary>
    public virtual void CleanUpBooms()
    {
        for (int i = 0; i < size; i++)
        {
            if (booms[i] != null && !((UnityEngine.ParticleSystem)booms[i].GetComponent(typeof(UnityEngine.ParticleSystem))).IsAlive())
            {
                UnityEngine.Object.Destroy(booms[i]);
            }
        }
    }

    /// <summary>
    /// Destroys every tracked effect, whether or not it is still playing.
    /// </summary>
    public virtual void DestoryBooms()
    {
        for (int i = 0; i < size; i++)
        {
            if (booms[i] != null)
            {
                UnityEngine.Object.Destroy(booms[i]);
            }
        }
    }
}
