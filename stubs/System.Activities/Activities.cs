// Stand-in for the workflow runtime, System.Activities (Windows Workflow Foundation 4), which is
// neither in Mono nor served by NuGet. It holds only the types the plug-in's workflow steps use,
// and WorkflowInvoker.Invoke, which runs a step and returns its result.
using System;
using System.Reflection;

namespace System.Activities
{
    public abstract class Activity
    {
        public string DisplayName { get; set; }
    }

    public abstract class CodeActivity<TResult> : Activity
    {
        protected abstract TResult Execute(CodeActivityContext context);

        internal TResult Run()
        {
            // An argument left unbound reads as default(T).
            foreach (PropertyInfo property in GetType().GetProperties())
                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(InArgument<>) && property.GetValue(this) == null)
                    property.SetValue(this, Activator.CreateInstance(property.PropertyType));
            return Execute(new CodeActivityContext());
        }
    }

    public static class WorkflowInvoker
    {
        public static TResult Invoke<TResult>(CodeActivity<TResult> activity) => activity.Run();
    }

    public sealed class CodeActivityContext { }

    public sealed class InArgument<T>
    {
        private readonly T _value;

        public InArgument() { }
        public InArgument(T value) { _value = value; }

        public T Get(CodeActivityContext context) => _value;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute { }
}
