// Stand-in for Nancy 2.x (Nancy.Bootstrapper): the application and module pipelines. Before hooks
// run in order until one returns a response; after hooks all run; error hooks run in order until
// one returns something other than null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nancy.Bootstrapper
{
    public interface IPipelines
    {
        BeforePipeline BeforeRequest { get; set; }

        AfterPipeline AfterRequest { get; set; }

        ErrorPipeline OnError { get; set; }
    }

    public class Pipelines : IPipelines
    {
        public Pipelines()
        {
            BeforeRequest = new BeforePipeline();
            AfterRequest = new AfterPipeline();
            OnError = new ErrorPipeline();
        }

        public BeforePipeline BeforeRequest { get; set; }

        public AfterPipeline AfterRequest { get; set; }

        public ErrorPipeline OnError { get; set; }
    }

    /// <summary>
    /// An ordered list of hooks.
    /// </summary>
    public abstract class NamedPipelineBase<TDelegate>
    {
        private readonly List<TDelegate> _items = new List<TDelegate>();

        public IEnumerable<TDelegate> PipelineDelegates
        {
            get
            {
                lock (_items)
                {
                    return _items.ToArray();
                }
            }
        }

        public virtual void AddItemToStartOfPipeline(TDelegate item)
        {
            InsertItemAtPipelineIndex(0, item);
        }

        public virtual void AddItemToEndOfPipeline(TDelegate item)
        {
            lock (_items)
            {
                _items.Add(item);
            }
        }

        public virtual void InsertItemAtPipelineIndex(int index, TDelegate item)
        {
            lock (_items)
            {
                _items.Insert(Math.Min(index, _items.Count), item);
            }
        }

        public bool HasItems
        {
            get
            {
                lock (_items)
                {
                    return _items.Count > 0;
                }
            }
        }
    }

    public class BeforePipeline : NamedPipelineBase<Func<NancyContext, Response>>
    {
        /// <summary>
        /// The first response a hook returns, or null when every hook lets the request go on.
        /// </summary>
        public Response Invoke(NancyContext context)
        {
            return PipelineDelegates.Select(item => item(context)).FirstOrDefault(response => response != null);
        }

        public static BeforePipeline operator +(BeforePipeline pipeline, Func<NancyContext, Response> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }

    public class AfterPipeline : NamedPipelineBase<Action<NancyContext>>
    {
        public void Invoke(NancyContext context)
        {
            foreach (var item in PipelineDelegates)
                item(context);
        }

        public static AfterPipeline operator +(AfterPipeline pipeline, Action<NancyContext> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }

    public class ErrorPipeline : NamedPipelineBase<Func<NancyContext, Exception, dynamic>>
    {
        /// <summary>
        /// The first non-null result of a hook (a response or a model to negotiate), or null.
        /// </summary>
        public dynamic Invoke(NancyContext context, Exception ex)
        {
            foreach (var item in PipelineDelegates)
            {
                var result = (object)item(context, ex);
                if (result != null)
                    return result;
            }
            return null;
        }

        public static ErrorPipeline operator +(ErrorPipeline pipeline, Func<NancyContext, Exception, dynamic> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }
}
