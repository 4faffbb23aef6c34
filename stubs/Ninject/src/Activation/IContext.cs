// Stand-in for Ninject 3.x (Ninject.Activation): the activation context handed to ToMethod factories.
using System;
using System.Collections.Generic;
using Ninject.Parameters;

namespace Ninject.Activation
{
    /// <summary>
    /// What is being resolved: the service type, the binding's name constraint and the request that
    /// caused this one (null for a root request).
    /// </summary>
    public interface IRequest
    {
        Type Service { get; }

        string Name { get; }

        IRequest ParentRequest { get; }

        int Depth { get; }
    }

    /// <summary>
    /// Context of one activation: the kernel, the request and the parameters in force.
    /// </summary>
    public interface IContext
    {
        IKernel Kernel { get; }

        IRequest Request { get; }

        ICollection<IParameter> Parameters { get; }
    }

    internal sealed class Context : IContext
    {
        public Context(IKernel kernel, IRequest request, ICollection<IParameter> parameters)
        {
            Kernel = kernel;
            Request = request;
            Parameters = parameters;
        }

        public IKernel Kernel { get; private set; }

        public IRequest Request { get; private set; }

        public ICollection<IParameter> Parameters { get; private set; }
    }
}
