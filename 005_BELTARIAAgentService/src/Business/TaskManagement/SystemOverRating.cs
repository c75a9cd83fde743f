/*
 * Computes an overall rating as the minimum of six child rating groups and renders it, together
 * with each child's rating, as an XML fragment. RatingGroup holds a running rating that starts at
 * Excellent and can only be lowered by UpdateWithPartialRating. SystemOverRating's GetRating feeds
 * each child's GetRating into its own running value. ToXML calls GetRating first, then queries
 * every child again for its Group element. Because the stored value is never raised, a child whose
 * rating later improves does not lift the overall result.
 */
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.TaskManagement {
    public abstract class RatingGroup
    {
        /// <summary>
        /// Starts at Excellent, and only UpdateWithPartialRating changes it, and only toward
        /// smaller enum values.
        /// </summary>
        private RatingValue rating = RatingValue.Excellent;
        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }

        /// <summary>
        /// Update the rating with the partial rating.
        /// Will return the lowest rating and update the group rating
        /// </summary>
        public RatingValue UpdateWithPartialRating(RatingValue stepRating)
        {
            // Keeps the smaller of the two enum values, so the stored rating only moves down.
            // Starting from Excellent, a lower step rating replaces it, while a later higher step
            // rating is ignored and the lower value is returned.
            if (stepRating < rating)
            {
                rating = stepRating;
            }

            return rating;
        }

        public virtual RatingValue GetRating()
        {
            return rating;
        }
    }

    public class SystemOverRating : RatingGroup {

        private RatingGeneralInformation generalInfoRating = new RatingGeneralInformation();
        private RatingBusinessOneInformation businessOneInfoRating = new RatingBusinessOneInformation();
        private RatingCustomerInformation customerInfoRating = new RatingCustomerInformation();
        private RatingDatabaseInformation databaseInfoRating = new RatingDatabaseInformation();
        private RatingHardwareInformation hardwareInfoRating = new RatingHardwareInformation();
        private RatingBusinessInformation businessInfoRating = new RatingBusinessInformation();
       
        /// <summary>
        /// Each call folds the current child ratings into the same stored value, so results
        /// accumulate across calls. Replacing a child through its setter cannot undo a lower rating
        /// already recorded.
        /// </summary>
        public override RatingValue GetRating()
        {
            UpdateWithPartialRating(GeneralInfoRating.GetRating());
            UpdateWithPartialRating(BusinessOneInfoRating.GetRating());
            UpdateWithPartialRating(CustomerInfoRating.GetRating());
            UpdateWithPartialRating(DatabaseInfoRating.GetRating());
            UpdateWithPartialRating(HardwareInfoRating.GetRating());

            return UpdateWithPartialRating(BusinessInfoRating.GetRating());
        }

        /// <summary>
        /// Enum values are formatted by their names. The six Group elements are joined with no
        /// separator, inside an Overview element whose body is wrapped in CRLF line breaks.
        /// </summary>
        public string ToXML()
        {
            string result = "<Overview Rating=\"{0}\">\r\n{1}\r\n</Overview>";

            // add Rating value 
            object value1 = GetRating();

            // Six placeholders match the six array slots, and the object array binds to Format's
            // params argument, filling them in order.
            string formatGroup="{0}{1}{2}{3}{4}{5}";
            object[] groupItems = new object[6];
            groupItems[0] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                        GeneralInfoRating.GroupName, GeneralInfoRating.GetRating());

            groupItems[1] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                                 BusinessOneInfoRating.GroupName, BusinessOneInfoRating.GetRating());

            groupItems[2] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                                 CustomerInfoRating.GroupName, CustomerInfoRating.GetRating());

            groupItems[3] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                                 DatabaseInfoRating.GroupName, DatabaseInfoRating.GetRating());

            groupItems[4] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                                 HardwareInfoRating.GroupName, HardwareInfoRating.GetRating());

            groupItems[5] = string.Format("<Group Name=\"{0}\" Rating=\"{1}\"/>",
                                 BusinessInfoRating.GroupName, BusinessInfoRating.GetRating());


            return string.Format(result, value1, string.Format(formatGroup, groupItems));
        }

        public RatingGeneralInformation GeneralInfoRating
        {
            get { return generalInfoRating; }
            set { generalInfoRating = value; }
        }

        public RatingBusinessOneInformation BusinessOneInfoRating
        {
            get { return businessOneInfoRating; }
            set { businessOneInfoRating = value; }
        }

        public RatingCustomerInformation CustomerInfoRating
        {
            get { return customerInfoRating; }
            set { customerInfoRating = value; }
        }

        public RatingDatabaseInformation DatabaseInfoRating
        {
            get { return databaseInfoRating; }
            set { databaseInfoRating = value; }
        }

        public RatingHardwareInformation HardwareInfoRating
        {
            get { return hardwareInfoRating; }
            set { hardwareInfoRating = value; }
        }

        public RatingBusinessInformation BusinessInfoRating
        {
            get { return businessInfoRating; }
            set { businessInfoRating = value; }
        }

        /// <summary>
        /// Same lowering rule as UpdateWithPartialRating, applied to the caller's variable through
        /// ref instead of to a group's stored rating; the resulting value is also returned.
        /// </summary>
        public static RatingValue UpdateRating(ref RatingValue rating, RatingValue stepRating)
        {
            if (stepRating < rating)
            {
                rating = stepRating;
            }

            return rating;
        }


    }

    
}
