/*
 * Holds four approval settings and a recipient list, and moves them between the object and the
 * "approvalConfig" section. ConfigToObject reads each setting by its section key and parses it
 * into ApprovalType, and turns the recipients text into a list. ObjectToConfig writes back only
 * the keys whose properties IsPropertyChanged reports as changed. The setters don't assign fields
 * directly; they pass the value and a field name to UpdateProperty. Clone copies the enum values
 * and gives the copy its own recipient list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Utilities;
using static BELTARIA.Agent.Common.Utilities.Security.Cryptographer;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class ApprovalConfig : ConfigEntity
    {
        private ApprovalType newTaskApproval;
        private ApprovalType updateTaskApproval;
        private ApprovalType outgoingDataApproval;
        private ApprovalType healingApproval;

        private List<string> recipients = new List<string>();

        public ApprovalType NewTaskApproval
        {
            get { return newTaskApproval; }
            set { UpdateProperty("newTaskApproval", value); }
        }

        public ApprovalType UpdateTaskApproval
        {
            get { return updateTaskApproval; }
            set { UpdateProperty("updateTaskApproval", value); }
        }

        public ApprovalType OutgoingDataApproval
        {
            get { return outgoingDataApproval; }
            set { UpdateProperty("outgoingDataApproval", value); }
        }

        public ApprovalType HealingApproval
        {
            get { return healingApproval; }
            set { UpdateProperty("healingApproval", value); }
        }

        public IList<string> Recipients
        {
            get { return recipients; }
            set { UpdateProperty<string>("recipients", value); }
        }

        protected override string ConfigName
        {
            get { return "Approval"; }
        }

        protected override string ConfigSectionName
        {
            get { return "approvalConfig"; }
        }

        protected override void ConfigToObject()
        {
            // Enum.Parse is case-sensitive here, so "Auto" parses and "auto" throws
            // ArgumentException; a numeric string such as "1" also parses, to Auto; a missing
            // (null) value throws ArgumentNullException.
            this.newTaskApproval = (ApprovalType)Enum.Parse(typeof(ApprovalType), this.Section["NewTaskApproval"]);
            this.updateTaskApproval = (ApprovalType)Enum.Parse(typeof(ApprovalType), this.Section["UpdateTaskApproval"]);
            this.outgoingDataApproval = (ApprovalType)Enum.Parse(typeof(ApprovalType), this.Section["OutgoingDataApproval"]);
            this.healingApproval = (ApprovalType)Enum.Parse(typeof(ApprovalType), this.Section["HealingApproval"]);

            // Unlike the four enums, the list is assigned through the Recipients setter rather
            // than the field.
            this.Recipients = StringUtility.ParseStringList(this.Section["Recipients"]);
        }

        protected override void ObjectToConfig()
        {
            // Unchanged properties are skipped, so their section keys keep whatever text they
            // already hold.
            if (IsPropertyChanged("NewTaskApproval"))
            {
                this.Section["NewTaskApproval"] = this.newTaskApproval.ToString();
            }

            if (IsPropertyChanged("UpdateTaskApproval"))
            {
                this.Section["UpdateTaskApproval"] = this.updateTaskApproval.ToString();
            }

            if (IsPropertyChanged("OutgoingDataApproval"))
            {
                this.Section["OutgoingDataApproval"] = this.outgoingDataApproval.ToString();
            }

            if (IsPropertyChanged("HealingApproval"))
            {
                this.Section["HealingApproval"] = this.healingApproval.ToString();
            }

            if (IsPropertyChanged("Recipients"))
            {
                this.Section["Recipients"] = StringUtility.MergeStringList(this.recipients);
            }
        }

        public override object Clone()
        {
            ApprovalConfig copiedObject = new ApprovalConfig();

            copiedObject.newTaskApproval = newTaskApproval;
            copiedObject.updateTaskApproval = updateTaskApproval;
            copiedObject.outgoingDataApproval = outgoingDataApproval;
            copiedObject.healingApproval = healingApproval;

            // A new list is built so that adding to or removing from the copy's recipients leaves
            // this object's list untouched; a null list stays null.
            if (this.recipients == null)
            {
                copiedObject.recipients = null;
            }
            else
            {
                List<string> newRecipients = new List<string>();
                newRecipients.AddRange(this.recipients);
                copiedObject.recipients = newRecipients;
            }

            return copiedObject;
        }
    }
}
