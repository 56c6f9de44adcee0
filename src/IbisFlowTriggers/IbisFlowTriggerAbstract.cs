/*
 * A flow step waits on a background task until its cancellation source is cancelled, then hands
 * its template to the shared sender. Perform creates a fresh source, and PrepareTask starts Delay
 * on a task kept in a static slot shared by all triggers and waits for it. If no forced cancel was
 * recorded, a continuation sets IbisSender.Data to the template. Cancel(false) ends the wait as
 * reached, and Cancel(true) marks the step as cancelled. Progress returns to zero however the step
 * ends. Clone copies a trigger through an in-memory XML round trip.
 */
using GALSANIX.Classes.Logger;
using GALSANIX.Classes.IbisSender;
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Properties;
using GALSANIX.MVVM;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisFlowTriggers
{
    /// <summary>
    /// XmlInclude lets members typed as this base hold these subclasses when they are serialized.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(IbisFlowLocationTrigger))]
    [XmlInclude(typeof(IbisFlowManualTrigger))]
    [XmlInclude(typeof(IbisFlowTimeSpanTrigger))]
    public abstract class IbisFlowTriggerAbstract : BindableBase, ICloneable
    {
        protected double _progress;
        private bool _isForceCancelled;

        public IbisTemplate Template { get; set; } = new IbisTemplate();
        public string Name { get; set; }
        /// <summary>
        /// The class name with its prefix and suffix removed: IbisFlowTimeSpanTrigger gives
        /// TimeSpan.
        /// </summary>
        public string Type => GetType().Name.Replace("IbisFlow", "").Replace("Trigger", "");
        /// <summary>
        /// Looks up a resource key such as FLOW_TRIGGER_TIMESPAN_SHORT; a key that is not there
        /// gives null.
        /// </summary>
        public string LocalizedType => Resources.ResourceManager.GetString($"FLOW_TRIGGER_{Type.ToUpper()}_SHORT");
        public string LocalizedTypeLong => Resources.ResourceManager.GetString($"FLOW_TRIGGER_{Type.ToUpper()}");

        public virtual string Parameter { get; }

        [XmlIgnore]
        public double Progress
        {
            get => _progress;
            set
            {
                if (_progress.Equals(value))
                {
                    return;
                }

                _progress = value;
                OnPropertyChanged();
            }
        }

        [XmlIgnore]
        public CancellationTokenSource Cancellation { get; internal set; }

        /// <summary>
        /// One task slot is shared by every trigger, so Cancel on any instance checks the task of
        /// the step started last.
        /// </summary>
        [XmlIgnore]
        public static Task Task { get; internal set; }

        /// <summary>
        /// Receives the template of each step that finishes normally, so it has to be set before a
        /// step completes.
        /// </summary>
        [XmlIgnore]
        public static Classes.IbisSender.IbisSender IbisSender { get; set; }

        public IbisFlowTriggerAbstract()
        {
        }

        protected IbisFlowTriggerAbstract(IbisTemplate template) : this()
        {
            Template = template;
        }

        // A trigger that is collected is not running, so its source is cancelled without force:
        // nothing is thrown or logged on the finalizer thread.
        ~IbisFlowTriggerAbstract()
        {
            Cancel(false);
        }

        public override string ToString()
        {
            return Type;
        }

        /// <summary>
        /// The order matters: PrepareTask reads Cancellation, so the fresh source must exist first,
        /// and subclasses such as the time-span trigger schedule their cancel in
        /// PrepareCancellation.
        /// </summary>
        public virtual void Perform()
        {
            PrepareCancellation();
            PrepareTask();
        }

        protected virtual void PrepareCancellation()
        {
            Cancellation = new CancellationTokenSource();
            // Clears a forced cancel left from an earlier run, so that it cannot end this run as
            // cancelled.
            _isForceCancelled = false;
            Cancellation.Token.ThrowIfCancellationRequested();
        }

        protected virtual void PrepareTask()
        {
            try
            {
                Logger.Logger.Info(string.Format(Resources.FLOW_STEP_STARTED, Name, LocalizedType, Parameter));

                // Delay gets the current source's token. Delay leaves its loop without throwing,
                // so a step cancelled after it has started ends as RanToCompletion.
                Task = new Task(() => Delay(Cancellation.Token), Cancellation.Token);
                Task.Start();

                Task.WaitWithPumping();
                // A forced cancel ends the step as cancelled, so its template is not sent.
                if (_isForceCancelled)
                {
                    // The throw carries this source's token, so the first catch clause takes it
                    // and logs the cancellation.
                    Cancellation.Token.ThrowIfCancellationRequested();
                }
                // Runs only when Delay returned normally, which follows a cancel that was not
                // forced; it gives the template to the shared sender, whose Data setter sends it.
                Task.ContinueWith(result => IbisSender.Data = Template, TaskContinuationOptions.OnlyOnRanToCompletion);
                Task.Dispose();
            }
            catch (OperationCanceledException exception) when (Cancellation.Token.Equals(exception.CancellationToken))
            {
                Logger.Logger.Info(string.Format(Resources.FLOW_STEP_CANCELLED, Name));
            }
            catch (Exception exception)
            {
                Logger.Logger.Error(Resources.ERROR_IBIS_FLOW_TRIGGER_TASK_START_FAILED, exception.Message);
            }
            finally
            {
                // Resets the progress whether the step was reached, cancelled or failed.
                Progress = 0.0;
            }
        }

        /// <summary>
        /// The default wait checks the token every 100 ms and returns, without throwing, once it is
        /// cancelled.
        /// </summary>
        protected virtual void Delay(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                Thread.Sleep(100);
            }
        }

        public void Cancel(bool force)
        {
            if (Cancellation == null)
            {
                return;
            }

            // The task checked here is the static one, which may belong to another trigger's step.
            if (Task == null || Task.Status == TaskStatus.RanToCompletion)
            {
                return;
            }

            // A forced cancel marks the step only when the call throws OperationCanceledException
            // with this source's token; any other exception is logged and leaves the flag unset.
            try
            {
                if (force)
                {
                    Cancellation.CancelAndThrow();
                }
                else
                {
                    Cancellation.Cancel();
                }
            }
            catch (OperationCanceledException exception) when (Cancellation.Token.Equals(exception.CancellationToken))
            {
                Logger.Logger.Debug($"Cancel step {Name}, state: {Task.Status}", exception.Message);

                // The caller goes on: PrepareTask ends the step as cancelled once its wait is over.
                _isForceCancelled = true;
            }
            catch (Exception exception)
            {
                Logger.Logger.Error(Resources.ERROR_IBIS_FLOW_TRIGGER_TASK_CANCEL_FAILED, exception.Message);
            }
        }

        /// <summary>
        /// Deep-copies the trigger by serializing it to XML in memory and reading it back with the
        /// concrete type's serializer. XmlIgnore members such as Progress and Cancellation are not
        /// copied, and neither are get-only properties. Reading back runs the parameterless
        /// constructor, so a cloned location trigger also subscribes to the shared watcher.
        /// Serialization failures are logged as fatal and give null.
        /// </summary>
        public object Clone()
        {
            // If we are not serializable, we cannot expect to be able to clone
            if (!GetType().IsSerializable)
            {
                throw new NotImplementedException("The object must be serializable.");
            }

            XmlSerializer serializer = new XmlSerializer(GetType());
            XmlReaderSettings readerSettings = new XmlReaderSettings
            {
                IgnoreWhitespace = false
            };

            using (MemoryStream memoryStream = new MemoryStream())
            {
                try
                {
                    serializer.Serialize(memoryStream, this);
                    memoryStream.Position = 0;

                    return serializer.Deserialize(XmlReader.Create(memoryStream, readerSettings));
                }
                catch (Exception e)
                {
                    Logger.Logger.Fatal(Resources.ERROR_IBIS_CLONE, e.Message);
                }
            }

            return null;
        }
    }
}
