/*
 * Holds the number of task results in each status. It adds two derived totals that ResultHandler
 * fills and shows beside its filters.
 */
using System;

namespace BELTARIA.Agent.Console
{
    public class ResultCount
    {
        private long toBeconfirmed;
        private long confirmed;
        private long rejected;
        private long uploaded;
        private long uploadFailed;

        public long All
        {
            get
            {
                // The sum of all five status counts, e.g. 3 + 2 + 1 + 4 + 0 = 10, matching the All
                // filter's five statuses.
                return toBeconfirmed + confirmed + rejected + uploaded + uploadFailed;
            }
        }

        public long ToBeconfirmed
        {
            get
            {
                return toBeconfirmed;
            }
            set
            {
                toBeconfirmed = value;
            }
        }

        public long Outbox
        {
            get
            {
                // Outbox counts approved results plus failed uploads, the same two statuses
                // ResultHandler's Outbox filter queries.
                return confirmed + uploadFailed;
            }
        }

        public long Confirmed
        {
            get
            {
                return confirmed;
            }
            set
            {
                confirmed = value;
            }
        }

        public long Rejected
        {
            get
            {
                return rejected;
            }
            set
            {
                rejected = value;
            }
        }

        public long Uploaded
        {
            get
            {
                return uploaded;
            }
            set
            {
                uploaded = value;
            }
        }

        public long UploadFailed
        {
            get
            {
                return uploadFailed;
            }
            set
            {
                uploadFailed = value;
            }
        }
    }
}
