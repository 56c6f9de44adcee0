/*
 * Runs a named list of triggers one after another, with Step pointing at the current trigger. When
 * IsRunning turns true on an active flow, Perform starts a loop that calls each trigger and
 * advances Step until the end, a deactivation or a forced cancel. That loop and the control
 * methods share IsActive, IsRunning, IsCancelled and the move flag, and the control methods change
 * them while a trigger runs. Runtime flags are XmlIgnore, so only the list, name, step and options
 * are saved.
 */
using GALSANIX.Classes.IbisFlowTriggers;
using GALSANIX.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisFlows
{
    [Serializable]
    public class IbisFlow : BindableBase
    {
        public ObservableCollection<IbisFlowTriggerAbstract> IbisFlowTriggers { get; set; }
        public string Name { get; set; }

        private int _step;

        public int Step
        {
            get
            {
                return this._step;
            }
            set
            {
                if (this._step.Equals(value))
                {
                    return;
                }
                // Any real change clears IsCancelled. Past the end, a repeating flow wraps to 0;
                // otherwise, and below 0, the run stops and Step keeps its old value. With three
                // triggers and Step 2, setting 3 gives 0 when repeating, and a stopped flow still
                // at step 2 when not.
                this.IsCancelled = false;
                if (value >= this.IbisFlowTriggers.Count && this.IsRepeating)
                {
                    value = 0;
                }
                else if (value < 0 || value >= this.IbisFlowTriggers.Count)
                {
                    this.IsRunning = false;
                    return;
                }
                this._step = value;
                this.OnPropertyChanged("Step");
            }
        }

        private bool _isActive;

        [XmlIgnore]
        public bool IsActive
        {
            get
            {
                return this._isActive;
            }
            set
            {
                if (this._isActive.Equals(value))
                {
                    return;
                }
                Logger.Logger.Info(value ? string.Format(Properties.Resources.FLOW_ACTIVATED, this.Name) : string.Format(Properties.Resources.FLOW_DEACTIVATED, this.Name));
                this._isActive = value;
                this.IsCancelled = false;
                // Activation starts running only for auto-active flows, and deactivation always
                // stops the run. _isActive is set first because the IsRunning setter starts
                // Perform only on an active flow.
                this.IsRunning = (value && this.IsAutoActive);
                this.OnPropertyChanged("IsActive");
            }
        }

        private bool _isRunning;

        [XmlIgnore]
        public bool IsRunning
        {
            get
            {
                return this._isRunning;
            }
            set
            {
                if (this._isRunning.Equals(value))
                {
                    return;
                }
                this._isRunning = value;
                this.OnPropertyChanged("IsRunning");
                // Perform is async void, so this setter returns at its first await while the loop
                // continues after the delay.
                if (value && this.IsActive)
                {
                    this.Perform();
                }
            }
        }

        private bool _isRepeating;

        public bool IsRepeating
        {
            get
            {
                return this._isRepeating;
            }
            set
            {
                if (this._isRepeating.Equals(value))
                {
                    return;
                }
                this._isRepeating = value;
                this.OnPropertyChanged("IsRepeating");
            }
        }

        private bool _isAutoActive;

        public bool IsAutoActive
        {
            get
            {
                return this._isAutoActive;
            }
            set
            {
                if (this._isAutoActive.Equals(value))
                {
                    return;
                }
                this._isAutoActive = value;
                this.OnPropertyChanged("IsAutoActive");
            }
        }

        private bool _isStartupData;

        public bool IsStartupData
        {
            get
            {
                return this._isStartupData;
            }
            set
            {
                if (this._isStartupData.Equals(value))
                {
                    return;
                }
                this._isStartupData = value;
                this.OnPropertyChanged("IsStartupData");
            }
        }

        [XmlIgnore]
        public bool IsCancelled { get; set; }

        // Set by a move while running, so the loop goes on from the step it was given, even the
        // one it was on.
        private bool _isMoved;

        public IbisFlow()
        {
            this.IbisFlowTriggers = new ObservableCollection<IbisFlowTriggerAbstract>();
        }

        public IbisFlow(string name, IbisFlowTriggerAbstract trigger)
            : this()
        {
            this.Name = name;
            this.IbisFlowTriggers.Add(trigger);
        }

        private async void Perform()
        {
            // A Step at or past the end of the list stops the run at once instead of reaching
            // ElementAt.
            if(this.IbisFlowTriggers.Count <= this.Step)
            {
                this.IsRunning = false;
                return;
            }
            // The half-second delay comes only before the first trigger, not between steps.
            await TaskEx.Delay(500);
            while(this.IsActive && this.IsRunning && !this.IsCancelled)
            {
                this._isMoved = false;
                // Nothing is awaited here, so the loop checks its flags as soon as the trigger's
                // Perform call returns.
                this.IbisFlowTriggers.ElementAt(this.Step).Perform();
                // A forced cancel keeps Step on the interrupted trigger, and a move during the
                // step (MoveBackward, MoveToIndex) has placed it already, so the loop goes on from
                // there. A flow stopped meanwhile (CancelFlow) keeps the step it was given.
                if(!this.IsCancelled && this.IsRunning && !this._isMoved)
                {
                    // On the last step of a non-repeating flow, the setter refuses this increment,
                    // which ends the run and the loop.
                    this.Step++;
                }
            }
            this.IsRunning = false;
            this.IsCancelled = false;
        }

        /// <summary>
        /// Forces the current trigger to stop, then clears the flags, deactivates and rewinds to
        /// step 0. If the flow was active, IsActive logs the deactivation before the cancel
        /// message.
        /// </summary>
        public void CancelFlow()
        {
            this.StopFlow(true);
            this.IsCancelled = false;
            this.IsRunning = false;
            this.IsActive = false;
            this.Step = 0;
            Logger.Logger.Info(string.Format(Properties.Resources.FLOW_CANCELLED, this.Name));
        }

        public void StopFlow(bool force)
        {
            if (!this.IsRunning)
            {
                return;
            }
            // Does nothing when not running. force becomes IsCancelled, which the loop reads once
            // the trigger returns: true ends the loop, and false lets it advance to the next step.
            this.IsCancelled = force;
            this.IbisFlowTriggers.ElementAt(this.Step).Cancel(this.IsCancelled);
        }

        public void MoveForward()
        {
            if (this.IsRunning)
            {
                // While running, the current trigger is ended without force and the loop does the
                // increment itself, so Step is not raised twice.
                this.StopFlow(false);
                return;
            }
            this.Step++;
        }

        public void MoveBackward()
        {
            // From step 0 this asks for -1, which the Step setter answers by stopping the run and
            // keeping step 0.
            this.MoveToIndex(this.Step - 1);
        }

        public void MoveToIndex(int index)
        {
            var isRunning = this.IsRunning;
            try
            {
                if (isRunning)
                {
                    this.StopFlow(true);
                }
            }
            finally
            {
                // The running loop goes on from index once the interrupted trigger returns, also
                // when index is the step it was on. Below 0 the Step setter stops the run.
                this.Step = index;
                if (isRunning)
                {
                    this._isMoved = true;
                    // The explicit reset is needed because the Step setter returns early, without
                    // clearing IsCancelled, when index equals the current step.
                    this.IsCancelled = false;
                }
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public static List<Type> GetTriggerTypeList()
        {
            // Finds trigger types by reflection: every type in this assembly's trigger namespace
            // whose name contains "IbisFlow" but not "Abstract", sorted by name.
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(element => element.Namespace == "GALSANIX.Classes.IbisFlowTriggers" && element.Name.Contains("IbisFlow") && !element.Name.Contains("Abstract"))
                .OrderBy(element => element.Name)
                .ToList();
        }
    }
}
