/*
 * Drives a swinging vine whose root rotates back and forth between ±45 degrees. Two coroutines
 * alternate, each starting the other at its end, and the speed eases off toward the extremes.
 * Awake collects the chain of child links, and SetVineBend straightens the links above the
 * attached one while curving those below against the swing. On a latch, the vine reports
 * checkpoints and the last vine to the game manager, moves the camera, and tells the latched
 * character each time the swing turns.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Vine : MonoBehaviour
{
    private const string kSwing10Ach = "aa_swing_10";
    private const string kSwing25Ach = "aa_swing_25";
    private const string kSwing50Ach = "aa_swing_50";

    private GameObject mainCamera;
    private JungleCharacter gameCharacter;
    private JungleGameManager gameManager;
    public float speed;
    public int size;
    public int critterLink;
    public bool isCheckpoint;
    public bool isLastVine;
    public int attachedLink;
    public float momentum;
    public GameObject[] vineLinks;
    public bool isSwingingForward;
    private bool isCharacterLatched;

    private void Awake()
    {
        mainCamera = Camera.main.gameObject;
        // The array length comes from size, and each link is a child named Link01, Link02 and so
        // on, nested in the previous link: with size 4, Link03 sits under Link02 under Link01
        // under the root.
        vineLinks = new GameObject[size];
        vineLinks[0] = transform.gameObject;
        for (int i = 0; i < size - 1; i++)
        {
            vineLinks[i + 1] = vineLinks[i].transform.FindChild("Link0" + (i + 1).ToString()).gameObject;
        }
    }

    private void Start()
    {
        gameManager = BaseGameManager.Instance as JungleGameManager;
        if (gameManager != null)
        {
            gameCharacter = gameManager.Character;
        }
        // Starts the endless swing loop, which runs for the vine's whole life whether or not
        // anyone is latched.
        StartCoroutine("SwingForward");
    }

    public void PlaceCritter(GameObject critterObj, int link)
    {
        critterLink = link;
        critterObj.transform.parent = vineLinks[critterLink].transform;
        critterObj.transform.localPosition = Vector3.zero;
        critterObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void SetVineBend()
    {
        float bend = 0f;
        // Links from 1 up to the one before the attached link are straightened; the attached link
        // itself is left as it is.
        for (int i = 1; i < attachedLink; i++)
        {
            vineLinks[i].transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        // The bend grows down the chain. With attachedLink 2 swinging forward, link 3 gets -1.5
        // degrees, link 4 gets -3 and link 5 gets -4.5.
        for (int i = attachedLink + 1; i < size; i++)
        {
            if (isSwingingForward)
            {
                bend -= 0.5f;
            }
            else
            {
                bend += 0.5f;
            }
            vineLinks[i].transform.localRotation = Quaternion.Euler(0f, 0f, bend * (attachedLink + 1));
        }
    }

    private IEnumerator SwingForward()
    {
        if (isCharacterLatched)
        {
            gameCharacter.SwingForward();
        }
        isSwingingForward = true;
        SetVineBend();
        // This tests the quaternion's z component, not an angle: z=0.4 is about 47 degrees.
        while (transform.localRotation.z < 0.4f)
        {
            // Speed falls off toward the end: full speed at z=0, and at z=0.4 only about 9% of
            // speed, since (0.4/0.42)^2 is about 0.91.
            momentum = (1f - Mathf.Pow(Mathf.Abs(transform.localRotation.z) / 0.42f, 2f)) * speed;
            transform.Rotate(Vector3.forward * Time.deltaTime * momentum);
            yield return null;
        }
        // Snaps to exactly 45 degrees (z about 0.38), so the reverse swing starts inside its own
        // loop range.
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 45f));
        StartCoroutine("SwingBack");
    }

    private IEnumerator SwingBack()
    {
        if (isCharacterLatched)
        {
            gameCharacter.SwingBack();
        }
        isSwingingForward = false;
        SetVineBend();
        while (transform.localRotation.z >= -0.4f)
        {
            momentum = (1f - Mathf.Pow(Mathf.Abs(transform.localRotation.z) / 0.42f, 2f)) * speed * -1f;
            transform.Rotate(Vector3.forward * Time.deltaTime * momentum);
            yield return null;
        }
        // Snaps to -45 degrees, so the forward loop's z < 0.4 test holds at once.
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -45f));
        StartCoroutine("SwingForward");
    }

    public void LatchedOn(int link)
    {
        // The last vine calls in the helicopter on every latch; SaveCheckpoint ignores repeats of
        // the same vine.
        if (isLastVine)
        {
            StartCoroutine(gameManager.BringInChopper());
        }
        if (isCheckpoint)
        {
            gameManager.SaveCheckpoint(gameObject);
        }
        isCharacterLatched = true;
        mainCamera.SendMessage("MoveTo", transform.position.x);
        attachedLink = link;
        SetVineBend();
        if (AchievementProgressThisLevel.Instance != null)
        {
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kSwing10Ach, 1, 10);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kSwing25Ach, 1, 25);
            AchievementProgressThisLevel.Instance.AddAchievementProgress(kSwing50Ach, 1, 50);
        }
    }

    public void JumpOff()
    {
        // Only the latch flag is cleared; attachedLink and the bend stay as they are until the
        // next latch.
        isCharacterLatched = false;
    }

    public void ToggleColliders(bool turnColliderOn)
    {
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        if (turnColliderOn)
        {
            foreach (Collider linkCollider in colliders)
            {
                // Colliders tagged Critter keep their state, so critters on the vine are left
                // alone while the links are toggled.
                if (linkCollider.tag != "Critter")
                {
                    linkCollider.collider.enabled = true;
                }
            }
        }
        else
        {
            foreach (Collider linkCollider in colliders)
            {
                if (linkCollider.tag != "Critter")
                {
                    linkCollider.collider.enabled = false;
                }
            }
        }
    }
}
