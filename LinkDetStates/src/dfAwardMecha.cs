/// <summary>
/// Mecha of a reward wave: an enemy mecha that drops its award items when destroyed; besides
/// bullets, a self-bomb hit takes a fixed amount of its HP.
/// </summary>
public class dfAwardMecha : dfEnemyMecha
{
}
