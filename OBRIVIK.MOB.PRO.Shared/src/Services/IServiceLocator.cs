/*
 * Services are registered by interface type, either as an implementation type with a parameterless
 * constructor or as a ready instance, and are resolved with Get.
 */
namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IServiceLocator
    {
        void Register<IService, ServiceImpl>() where ServiceImpl : IService, new();
        void Register<IService>(IService serviceImpl);
        IService Get<IService>();
    }
}
