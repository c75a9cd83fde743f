/*
 * Base for a task step. It wraps a StepEntity and its owning Task, exposes the entity's fields,
 * and runs the subclass's Execute while recording begin and end times. The message helpers set
 * strXmlStepResult, and GetExecutionResult wraps it in a Step element with name, group, type, URL
 * and times. Parameter references in the step content are resolved against the task's parameters,
 * and interactive steps fire start and finish callbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;

namespace BELTARIA.Agent.Service.TaskManagement
{
    public abstract class Step : ExecuteItem
    {
        protected static ILogger logger = LogManager.Logger;

        private StepEntity stepEntity;

        private Task task;

        /// <summary>
        /// Inner result XML, null until a message helper sets it, which string.Format turns into
        /// empty text. It is inserted into the Step element without escaping.
        /// </summary>
        protected string strXmlStepResult;

        /// <summary>
        /// Stay at MinValue and MaxValue until Run sets them; stepEnd is also taken when the result
        /// is composed, which Execute does before Run gets back.
        /// </summary>
        private DateTime stepBegin = DateTime.MinValue;

        private DateTime stepEnd = DateTime.MaxValue;

        private StepExecutionResult executeResult;

        public abstract StepExecutionResult Execute(StepExecutionContext context);

        public Step(Task task, StepEntity entity)
        {
            this.stepEntity = entity;
            this.task = task;
        }

        protected StepExecutionResult GetExecutionResult()
        {
            this.stepEnd = DateTime.Now;
            // Name, group and URL are escaped for XML; the step type and the result XML are not.
            string sResult = string.Format(@"
<Step Name=""{0}"" Group=""{1}"" Type=""{2}"" Url=""{3}"" BeginTime=""{4}"" EndTime=""{5}"">    
	{6}
</Step>",
                  Utility.ConvertXmlEntity(this.Name),
                  Utility.ConvertXmlEntity(this.Group),
                  this.StepType,
                  Utility.ConvertXmlEntity(this.Url),
                  BELTARIABizUtilities.Date2String(this.stepBegin),
                  BELTARIABizUtilities.Date2String(this.stepEnd),
                  this.strXmlStepResult);

            return new StepExecutionResult(sResult);            
        }

        public StepType StepType
        {
            get { return this.stepEntity.Type; }
        }

        public string TechType
        {
            get { return this.stepEntity.TechType; }
        }
        
        public string Content
        {
            get { return stepEntity.Content; }
        }

        public string Name
        {
            get { return this.stepEntity.Name; }
        }

        public string Group
        {
            get { return this.stepEntity.Group; }
        }

        public string Url
        {
            get { return this.stepEntity.Url; }
        }

        public int TaskID
        {
            get { return this.stepEntity.TaskID; }
        }

        public bool Interactive
        {
            get { return this.stepEntity.Interactive; }
        }


        public string InteractMessage
        {
            get { return this.stepEntity.InteractMessage; }
        }

        public virtual string GetContentWithParas(StepExecutionContext context)
        {
            // Each step parameter's Reference names a task parameter, and every ${name} with that
            // parameter's name is replaced by its value. For example, @host with value db01 turns
            // "connect ${host}" into "connect db01"; a null value removes the placeholder.
            string stepContent = this.stepEntity.Content;

            foreach (StepParameterEntity member in this.Parameters)
            {
                ParameterEntity parameter = GetRefParameter(member);

                stepContent = stepContent.Replace("${" + parameter.Name + "}", parameter.Value);
            }

            return stepContent;
        }

        protected List<StepParameterEntity> Parameters
        {
            get { return this.stepEntity.Parameters;  }
        }

        /// <summary>
        /// Get reference task 
        /// </summary>
        protected ParameterEntity GetRefParameter(StepParameterEntity stepParam)
        {
            string strStepParamName = stepParam.Reference;
            return GetRefParameter(strStepParamName);
        }

        protected ParameterEntity GetRefParameter(string stepParamName)
        {
            // Remove the leading '@'
            string strStepParamName = stepParamName.TrimStart('@');

            // TrimStart removes every leading @, so @@x also looks up x.
            ParameterEntity parameter = this.Task.GetParameter(strStepParamName);

            if (parameter != null)
            {
                return parameter;
            }
            else
            {
                // A missing parameter surfaces as a plain Exception, which ends content building.
                throw new Exception(string.Format("Can not find parameter: {0}", strStepParamName));
            }
        }


        /// <summary>
        /// Resets the result to a Successful status with an empty message.
        /// </summary>
        public void ClearMessage4Result()
        {
            this.strXmlStepResult = string.Format(@"
<Result Status=""{0}"" Type=""Message"">
    <Message>{1}</Message>
</Result>", "Successful", string.Empty);
        }

        protected void SetMessage4Result(Exception ex)
        {
            string strMsg = string.Empty;
            // A null exception still gives a Failed result with an empty message. Otherwise the
            // innermost exception's message is escaped and used.
            if (ex != null)
            {
                strMsg = ex.GetBaseException().Message;
            }

            this.strXmlStepResult = string.Format(@"
<Result Status=""{0}"" Type=""Message"">
    <Message>{1}</Message>
</Result>", "Failed", Utility.ConvertXmlEntity(strMsg));

        }

        protected void SetMessage4Result(string msg)
        {
            // Successful status with the caller's text escaped for XML.
            this.strXmlStepResult = string.Format(@"
<Result Status=""{0}"" Type=""Message"">
    <Message>{1}</Message>
</Result>", "Successful", Utility.ConvertXmlEntity(msg));
        }

        public Task Task
        {
            get
            {
                return task;
            }
            set
            {
                task = value;
            }
        }

        public bool IsInteractive
        {
            get { return stepEntity.Interactive; }
        }

        public void NotifyInteractionStart()
        {
            // Both notify methods do nothing for steps that are not interactive.
            if (IsInteractive)
            {
                CallbackHelper.FireStepNotifyingEvent(this.InteractMessage, BELTARIA.Agent.Remoting.StepNotifyingEventType.Start);
            }
        }

        public void NotifyInteractionFinish(bool successful)
        {
            if (IsInteractive)
            {
                // false reports Error instead of Finish.
                BELTARIA.Agent.Remoting.StepNotifyingEventType finishType = successful ?
                    BELTARIA.Agent.Remoting.StepNotifyingEventType.Finish : BELTARIA.Agent.Remoting.StepNotifyingEventType.Error;

                CallbackHelper.FireStepNotifyingEvent(this.InteractMessage, finishType);
            }
        }

        public void Run(RuntimeContext runtimeContext)
        {
            this.stepBegin = DateTime.Now;

            // Execute receives the owning task's ExecutionContext, and its result is stored for
            // GetResultXML. GetResultXML throws NullReferenceException if it is called before Run
            // or if Execute returned null.
            this.executeResult = this.Execute(this.task.ExecutionContext);
 
            this.stepEnd = DateTime.Now;
        }

        public string GetResultXML()
        {
            return this.executeResult.ResultXml;
        }

        public string GetExceptionXML(Exception exception)
        {
            // Replaces the stored message with a Failed one for this exception and returns new
            // Step XML with stepEnd set to now; the result stored by Run is not changed.
            this.SetMessage4Result(exception);

            return this.GetExecutionResult().ResultXml;
        }
    }
}
