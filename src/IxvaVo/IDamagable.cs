/*
 * Implementers receive damage as a float amount through TakeDamage.
 */
namespace IxvaVo {
    public interface IDamagable {
        void TakeDamage(float amount);
    }
}
