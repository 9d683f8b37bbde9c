/*
 * Implementers receive an Entity's data through ReceiveDataFor.
 */
namespace IxvaVo {
    public interface HealthListener_Interface {
        void ReceiveDataFor(Entity entityScript);
    }
}
