namespace Autofac
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Marks a class that the container registers as its interfaces; Singleton shares one instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public bool Singleton { get; set; } = true;
    }

    public static class RegisterAttributeExtensions
    {
        /// <summary>
        /// Registers every class of the assembly that carries RegisterAttribute as its implemented interfaces.
        /// </summary>
        public static void RegisterAttributedTypes(this ContainerBuilder builder, Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                RegisterAttribute attribute = type.GetCustomAttribute<RegisterAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                var registration = builder.RegisterType(type).AsImplementedInterfaces();
                if (attribute.Singleton)
                {
                    registration.SingleInstance();
                }
            }
        }
    }
}
