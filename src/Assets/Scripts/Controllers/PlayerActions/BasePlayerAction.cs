namespace Assets.Scripts.Controllers.PlayerActions
{
    /// <summary>
    /// A timed action of the player's hands; the player starts no other while one runs.
    /// </summary>
    public class BasePlayerAction
    {
        protected float Duration = 0.5f;
        protected float Elapsed;

        public bool IsDone
        {
            get { return Elapsed >= Duration; }
        }

        public void Init()
        {
            Elapsed = 0f;
        }

        public virtual void OnUpdate(float deltaTime)
        {
            Elapsed += deltaTime;
        }
    }

    /// <summary>
    /// A punch with empty hands: the animation only.
    /// </summary>
    public class HandAttack : BasePlayerAction
    {
    }

    /// <summary>
    /// A swing of the held item; OnAttackTime is raised once, when the swing reaches its target.
    /// </summary>
    public class MeleeAttack : BasePlayerAction
    {
        private const float AttackTime = 0.3f;

        public event System.Action OnAttackTime;

        public MeleeAttack()
        {
            Duration = 0.6f;
        }

        public override void OnUpdate(float deltaTime)
        {
            bool before = Elapsed < AttackTime;
            base.OnUpdate(deltaTime);
            if (before && Elapsed >= AttackTime && OnAttackTime != null)
            {
                OnAttackTime();
            }
        }
    }
}
