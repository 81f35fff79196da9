using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The second creature: patrols LevelManager's points, walks to noises within hearing, and waits
/// where it stands in Ozchid until the next noise.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class AI_Jackson : MonoBehaviour
{
    public enum StatePerson
    {
        Patrol,
        Ozchid
    }

    public StatePerson statePerson;
    public float SpeedPatrol = 1.5f;
    public AudioSource SourceScream;
    public AudioClip ClipScream;

    private NavMeshAgent agent;
    private Animator anim;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        agent.speed = SpeedPatrol;
        agent.isStopped = statePerson == StatePerson.Ozchid;

        if (statePerson == StatePerson.Patrol && !agent.hasPath)
        {
            Transform[] points = LevelManager.instance.patrolPoints;
            agent.SetDestination(points[Random.Range(0, points.Length)].position);
        }

        // ForStepJackon makes steps while the state is tagged Walk.
        anim.Play(agent.velocity.sqrMagnitude > 0f ? "Walk" : "Idle");
    }

    /// <summary>
    /// A noise within the level's hearing distance sends it to the noise and ends its wait.
    /// </summary>
    public void AddPointSoundMelee(float distance, Vector3 point)
    {
        if (distance < LevelManager.instance.enemyHearingDistance)
        {
            statePerson = StatePerson.Patrol;
            agent.SetDestination(point);
        }
    }
}
