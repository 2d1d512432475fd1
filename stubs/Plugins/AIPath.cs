// Stand-in for the A* pathfinding AIPath: a mover that walks straight at its target each frame through its CharacterController.
using UnityEngine;

public class AIPath : MonoBehaviour
{
    public Transform target;
    public float speed = 3f;
    public float turningSpeed = 5f;
    public float endReachedDistance = 0.2f;
    public bool canMove = true;

    protected Transform tr;
    protected CharacterController controller;
    protected Vector3 targetDirection;
    private bool _targetReached;

    protected virtual void Start()
    {
        tr = transform;
        controller = GetComponent<CharacterController>();
    }

    public virtual Vector3 GetFeetPosition()
    {
        return tr.position;
    }

    public virtual void OnTargetReached()
    {
    }

    /// <summary>
    /// Unlike the A* Pathfinding Project's AIPath, which follows a path from its Seeker, the
    /// velocity here aims straight at the target, so obstacles are never routed around.
    /// </summary>
    protected Vector3 CalculateVelocity(Vector3 currentPosition)
    {
        if (target == null) return Vector3.zero;
        Vector3 direction = target.position - currentPosition;
        direction.y = 0f;
        targetDirection = direction;
        if (direction.magnitude <= endReachedDistance)
        {
            if (!_targetReached)
            {
                _targetReached = true;
                OnTargetReached();
            }
            return Vector3.zero;
        }
        _targetReached = false;
        return direction.normalized * speed;
    }

    protected void RotateTowards(Vector3 direction)
    {
        direction.y = 0f;
        if (direction.sqrMagnitude < 1e-6f) return;
        tr.rotation = Quaternion.Slerp(tr.rotation, Quaternion.LookRotation(direction), turningSpeed * Time.deltaTime);
    }

    protected void Update()
    {
        if (!canMove) return;
        Vector3 velocity = CalculateVelocity(GetFeetPosition());
        RotateTowards(targetDirection);
        if (controller != null) controller.SimpleMove(velocity);
        else tr.position += velocity * Time.deltaTime;
    }
}
