/*
 * Maps each interface type to one instance, stored by Register and returned by Get.
 */
using System;
using System.Collections.Generic;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public class ServiceLocator : IServiceLocator
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public IService Get<IService>()
        {
            // An unregistered type makes the dictionary throw KeyNotFoundException.
            return (IService)services[typeof(IService)];
        }

        /// <summary>
        /// Creates its single instance at registration time; registering the same interface twice
        /// throws ArgumentException from Dictionary.Add, as does the overload below.
        /// </summary>
        public void Register<IService, ServiceImpl>() 
			where ServiceImpl : IService, new()
        {
            services.Add(typeof(IService), new ServiceImpl());
        }

        public void Register<IService>(IService serviceImpl)
        {
            services.Add(typeof(IService), serviceImpl);
        }
    }
}
