/*
 * Turns order lines into a tree of container records (pallets, cases and single items) written
 * through DataAccess.CreateContainer. ExplodeContents reads the lines of an order and skips any
 * line that already has container details. It passes each remaining line's quantity, units per
 * pallet and units per case to FillContainer, which splits the quantity using arithmetic chosen by
 * the explosion type. FillPallets, FillCases and FillEaches then create containers level by level,
 * sharing one running sequence number that becomes each container's ContainerID string. A child is
 * linked to its parent through the database Id that GetParentId looks up by that sequence number,
 * so a parent must be created before its children.
 */
using System;
using System.Data;

using com.solralio.scm.rfid.common;
using com.solralio.scm.rfid.to;



namespace PeltaZo
{
    /// <summary>
    /// Explode keeps no fields; each method creates its own DataAccess, so calls share nothing but
    /// the database.
    /// </summary>
    public class Explode
    {
        public Explode()
        {
        }

        /// <summary>
        /// Returns "lbl" when at least one processed line had a pallet or case count of zero, and
        /// null otherwise, including when the order has no lines. When i_bByLine is false the
        /// incoming i_lOrderLineID is not used, because the filter covers every line of the order.
        /// </summary>
        public string ExplodeContents(long i_lOrderID, long i_lOrderLineID, bool i_bByLine, int i_lExplosionType)
        {
            // bCommit only records that some line was left without containers; it does not stop
            // the loop, so later lines are still exploded.
            bool bCommit = false;

            double dQuantity = 0;

            int lUnitsPerPallet;
            int lUnitsPerCase;

            DataSet dsOrderDetails = null;

            ListRequest oListRequest = new ListRequest();

            try
            {
                // The rows are read back below as ID, QUANTITY, PALLETCOUNT and CASECOUNT, which
                // DataTable column lookup matches without regard to case.
                oListRequest.m_sSelection = "RFIDOrderLineTO.Id, RFIDOrderLineTO.Quantity, RFIDOrderLineTO.PalletCount, RFIDOrderLineTO.CaseCount";

                // With i_bByLine the filter ANDs the order id and the line id, restricting the
                // result to that line; otherwise every line of the order is returned.
                if (i_bByLine)
                    oListRequest.m_sFilterXml = "<l><op>and</op><c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" 
                                                    + i_lOrderID 
                                                    + "</v></c><c><n>RFIDOrderLineTO.Id</n><op>eq</op><v>" 
                                                    + i_lOrderLineID 
                                                    + "</v></c></l>";
                else
                    oListRequest.m_sFilterXml = "<c><n>RFIDOrderLineTO.OrderID</n><op>eq</op><v>" + i_lOrderID + "</v></c>";

                DataAccess oDataController = new DataAccess();
                dsOrderDetails = oDataController.GetData(oListRequest);

                // A null set or an empty first table skips straight to returning null.
                if (dsOrderDetails != null && dsOrderDetails.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsOrderDetails.Tables[0].Rows.Count; i++)
                    {
                        // i_lOrderLineID is reused to hold the current row's Id, which
                        // ContainerDetailsExist and FillContainer then receive.
                        i_lOrderLineID = Convert.ToInt64(dsOrderDetails.Tables[0].Rows[i]["ID"]);
                        // Lines that already have container details are left untouched, so calling
                        // this again for the same order only explodes lines not yet exploded.
                        if (!oDataController.ContainerDetailsExist(i_lOrderID, i_lOrderLineID))
                        {
                            // Quantity stays a double here. FillContainer truncates it to int for
                            // pallet and case counts, so a fraction can only reach FillEaches.
                            dQuantity = Convert.ToDouble(dsOrderDetails.Tables[0].Rows[i]["QUANTITY"]);

                            lUnitsPerPallet = Convert.ToInt32(dsOrderDetails.Tables[0].Rows[i]["PALLETCOUNT"]);
                            lUnitsPerCase = Convert.ToInt32(dsOrderDetails.Tables[0].Rows[i]["CASECOUNT"]);

                            //if the case quantity or pallet quantity is 0
                            if (lUnitsPerPallet == 0 || lUnitsPerCase == 0)
                                bCommit = true;
                            else
                                FillContainer(i_lOrderID, i_lOrderLineID, dQuantity, lUnitsPerPallet, lUnitsPerCase, i_lExplosionType);
                        }
                    } //end of for loop for the order lines

                    // FillContainer always divides by both counts with integer DivRem, which
                    // throws on zero, so such lines are skipped and reported through "lbl" only
                    // after all lines are handled.
                    if (bCommit)
                        return "lbl";
                }


                // null means every line was either exploded or already had container details.
                return null;
            }
            catch
            {
                throw;
            }
        }

        // This function writes the details to the DB, creates the structure of containers in ContainerDetails DB table
        private void FillContainer(long i_lOrderID, long i_lOrderLineID, double i_dQuantity, int i_lMaxEachesPerPallet, int i_lMaxEachesPerCase, int i_lExplosionType)
        {
            long lCases;                    //no. of cases
            long lPallets;                  //no. of pallets
            long lCasesPerPallet;           //no. of cases in a pallet
            long lExtraEaches;              //extra eaches in a pallet
            long lExtraCases;               //extra cases in a pallet
            long lStartSequencing = 1;      //starting sequence number (will increment with each iteration)


            try
            {
                // Both divisions always run, whatever the explosion type. Example: quantity 250
                // with 100 per pallet and 12 per case gives lPallets 2 with 50 extra eaches, and
                // lCasesPerPallet 8 with 4 left over. The int cast drops any fraction of the
                // quantity.
                lPallets = System.Math.DivRem((int)i_dQuantity, i_lMaxEachesPerPallet, out lExtraEaches);
                lCasesPerPallet = System.Math.DivRem(i_lMaxEachesPerPallet, i_lMaxEachesPerCase, out lExtraCases);
                switch (i_lExplosionType)
                {
                    //Explode a Sales order company PLT/CASE/EACH into its parts
                    case RFIDConstants.EXPLODE_PALLETS_CASES_EACHES:
                        // Passing zero cases per pallet makes FillPallets create only the pallet
                        // containers, each holding i_lMaxEachesPerPallet, with nothing beneath
                        // them and no container for the 50 eaches left over.
                        FillPallets(i_lOrderID, i_lOrderLineID, lStartSequencing, i_lMaxEachesPerPallet, lPallets, i_lExplosionType,
                                            0, 0, 0, 0);
                        break;


                    //Explode a Sales order company PLT/CASE into its parts
                    case RFIDConstants.EXPLODE_PALLETS_CASES:
                        // When a case holds more than a pallet, lCasesPerPallet is 0 and no
                        // pallets are built, so every full case goes out as a loose case.
                        if (lCasesPerPallet == 0)
                            lPallets = 0;

                        // Loose cases are the full cases not already on pallets: 250 at 12 per
                        // case is 20 cases, minus 2 pallets times 8 leaves 4 loose cases. The 10
                        // eaches left after the cases get no container.
                        lCases = System.Math.DivRem((int)i_dQuantity, i_lMaxEachesPerCase, out lExtraCases);
                        FillPallets(i_lOrderID, i_lOrderLineID, lStartSequencing, i_lMaxEachesPerPallet, lPallets, i_lExplosionType,
                                        lCasesPerPallet, lCases - lPallets * lCasesPerPallet, i_lMaxEachesPerCase, 0);
                        break;


                    //Explode a Sales order company PLT/EACH into its parts
                    case RFIDConstants.EXPLODE_PALLETS_EACHES:
                        // FillCases creates no items for this type, so this builds pallets holding
                        // cases but nothing beneath the cases, and no loose cases.
                        FillPallets(i_lOrderID, i_lOrderLineID, lStartSequencing, i_lMaxEachesPerPallet, lPallets, i_lExplosionType,
                            lCasesPerPallet, 0, i_lMaxEachesPerCase, 0);
                        break;


                    //Explode a Sales order company CASE/EACH into its parts
                    case RFIDConstants.EXPLODE_CASES_EACHES:
                        // Only whole cases are created, as top-level containers with parent -1.
                        // With this type FillCases adds no items, so the 10 eaches left from 250 /
                        // 12 get no container.
                        lCases = System.Math.DivRem((int)i_dQuantity, i_lMaxEachesPerCase, out lExtraCases);
                        FillCases(i_lOrderID, i_lOrderLineID, ref lStartSequencing, i_lMaxEachesPerCase, lCases, i_lExplosionType, -1);
                        break;


                    //Explode a Sales order company  EACH into its parts
                    case RFIDConstants.EXPLODE_EACHES:
                        // Every unit becomes a top-level item container; the full double quantity
                        // is passed so that a fractional remainder gets an item of its own.
                        FillEaches(i_lOrderID, i_lOrderLineID, ref lStartSequencing, i_dQuantity, -1);
                        break;


                    //Explode a Sales order company  CASE into its parts
                    case RFIDConstants.EXPLODE_CASES:
                        // Same counts as the case-and-each branch, but with this type FillCases
                        // also creates one item container per each inside every case.
                        lCases = System.Math.DivRem((int)i_dQuantity, i_lMaxEachesPerCase, out lExtraCases);
                        FillCases(i_lOrderID, i_lOrderLineID, ref lStartSequencing, i_lMaxEachesPerCase, lCases, i_lExplosionType, -1);
                        break;


                    //Explode a PO company PLT/CASE/EACH into its parts
                    case RFIDConstants.EXPLODE_PALLETS:
                        // Same arguments as the pallet-and-each branch; the type alone makes
                        // FillPallets and FillCases go one level deeper, so each pallet gets its
                        // cases and each case its items.
                        FillPallets(i_lOrderID, i_lOrderLineID, lStartSequencing, i_lMaxEachesPerPallet, lPallets, i_lExplosionType,
                                lCasesPerPallet, 0, i_lMaxEachesPerCase, 0);
                        break;


                    //Explode a PO company PLT/EACH into its parts
                    case RFIDConstants.EXPLODE_PALLETS_CASE:
                        if (lCasesPerPallet == 0)
                            lPallets = 0;

                        // Unlike the other branches, this division is floating point, so the
                        // quantity's fraction survives in the remainder. Example: 250.5 at 12 per
                        // case gives 20 cases and 10.5 extra eaches, which become ten single items
                        // and one item of 0.5.
                        lCases = (int)(i_dQuantity / i_lMaxEachesPerCase);
                        double dExtraEachesInPallet = i_dQuantity % i_lMaxEachesPerCase;

                        // With this type the loose cases are also filled with items by FillCases,
                        // and the extra eaches follow as top-level items after them.
                        FillPallets(i_lOrderID, i_lOrderLineID, lStartSequencing, i_lMaxEachesPerPallet, lPallets, i_lExplosionType,
                                        lCasesPerPallet, lCases - lPallets * lCasesPerPallet, i_lMaxEachesPerCase, dExtraEachesInPallet);
                        break;

                    // Any other explosion type creates no containers and raises no error.
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Creates i_lMaxPalletCount pallets, each holding i_lQuantity eaches, then the loose cases
        /// and, for EXPLODE_PALLETS_CASE, the loose eaches, all numbered upward from
        /// i_lStartSequence. The start is taken by value, so the caller does not learn how far
        /// numbering went.
        /// </summary>
        private void FillPallets(long i_lOrderID, long i_lOrderLineId, long i_lStartSequence, int i_lQuantity,
                                    long i_lMaxPalletCount, int i_lExplosionType, long i_lCasesPerPallet, long i_lCases,
                                    long i_lEachesPerCase, double i_dEaches)
        {
            long lPalletCounter;
            long lParentID = 0;
            // lSequencing is passed by ref to FillCases and FillEaches, which advance it past
            // every container they create, so the next pallet's number follows its last
            // descendant.
            long lSequencing = i_lStartSequence;

            DataAccess oDataController = new DataAccess();
            try
            {
                for (lPalletCounter = 0; lPalletCounter < i_lMaxPalletCount; lPalletCounter++)
                {
                    //create packages in db
                    if (i_lCasesPerPallet > 0)
                    {
                        // The last CreateContainer argument is true only for the four pallet types
                        // that also build cases, and only when a pallet holds at least one case;
                        // every other pallet gets false.
                        switch (i_lExplosionType)
                        {
                            case RFIDConstants.EXPLODE_PALLETS_CASES:
                            case RFIDConstants.EXPLODE_PALLETS_EACHES:
                            case RFIDConstants.EXPLODE_PALLETS:
                            case RFIDConstants.EXPLODE_PALLETS_CASE:
                                oDataController.CreateContainer(i_lOrderID,
                                                                i_lOrderLineId,
                                                                lSequencing.ToString(),
                                                                -1,
                                                                i_lQuantity,
                                                                (int)RFIDConstants.RFIDContainerType.PALLET,
                                                                true);
                                break;
                            default:
                                oDataController.CreateContainer(i_lOrderID,
                                                                i_lOrderLineId,
                                                                lSequencing.ToString(),
                                                                -1,
                                                                i_lQuantity,
                                                                (int)RFIDConstants.RFIDContainerType.PALLET,
                                                                false);
                                break;
                        } //end switch
                    }
                    else
                        oDataController.CreateContainer(i_lOrderID,
                                                        i_lOrderLineId,
                                                        lSequencing.ToString(),
                                                        -1,
                                                        i_lQuantity,
                                                        (int)RFIDConstants.RFIDContainerType.PALLET,
                                                        false);

                    switch (i_lExplosionType)
                    {
                        case RFIDConstants.EXPLODE_PALLETS_CASES:
                        case RFIDConstants.EXPLODE_PALLETS_EACHES:
                        case RFIDConstants.EXPLODE_PALLETS:
                        case RFIDConstants.EXPLODE_PALLETS_CASE:
                            // Reads back the database Id of the pallet just created, matched on
                            // its sequence number. That Id, not the sequence number, becomes the
                            // parent of the pallet's cases, so this must run after the create and
                            // before the increment.
                            lParentID = this.GetParentId(i_lOrderID, i_lOrderLineId, lSequencing);
                            break;
                    }

                    // Incremented before FillCases so the first case takes the number right after
                    // its pallet.
                    lSequencing++;

                    switch (i_lExplosionType)
                    {
                        case RFIDConstants.EXPLODE_PALLETS_CASES:
                        case RFIDConstants.EXPLODE_PALLETS_EACHES:
                        case RFIDConstants.EXPLODE_PALLETS:
                        case RFIDConstants.EXPLODE_PALLETS_CASE:
                            // Worked numbers for 2 pallets of 8 cases whose cases get no items:
                            // pallet 1 is sequence 1 with cases 2 to 9, pallet 2 is 10 with cases
                            // 11 to 18, and lSequencing leaves the loop at 19.
                            FillCases(i_lOrderID, i_lOrderLineId, ref lSequencing, i_lEachesPerCase, i_lCasesPerPallet, i_lExplosionType, lParentID);
                            break;
                    }

                } //end for pallet count

                // This extra step makes the loose cases start one number further on, at 20 in the
                // example above, so 19 is not used by any container.
                lSequencing++;

                switch (i_lExplosionType)
                {
                    case RFIDConstants.EXPLODE_PALLETS_CASES:
                    case RFIDConstants.EXPLODE_PALLETS_CASE:
                        // Loose cases are top-level, with parent -1, and come after all pallets
                        // and their contents.
                        FillCases(i_lOrderID, i_lOrderLineId, ref lSequencing, i_lEachesPerCase, i_lCases, i_lExplosionType, -1);
                        break;
                }

                lSequencing++;

                switch (i_lExplosionType)
                {
                    case (RFIDConstants.EXPLODE_PALLETS_CASE):
                        // Only EXPLODE_PALLETS_CASE has loose eaches; they are top-level items
                        // numbered after the loose cases plus one more step.
                        FillEaches(i_lOrderID, i_lOrderLineId, ref lSequencing, i_dEaches, -1);
                        break;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates i_lMaxCaseCount cases, each holding i_lQuantity eaches under i_lParentID. For
        /// EXPLODE_CASES, EXPLODE_PALLETS and EXPLODE_PALLETS_CASE it also creates one item per
        /// each inside every case. The next free number is written back to i_lStartSequence only
        /// after the loop, so a count of zero or less leaves it unchanged.
        /// </summary>
        private void FillCases(long i_lOrderID, long i_lOrderLineId, ref long i_lStartSequence, long i_lQuantity,
                                long i_lMaxCaseCount, int i_lExplosionType, long i_lParentID)
        {
            long lCaseCounter = 0;
            long lParentID = 0;
            long lSequencing = i_lStartSequence;

            DataAccess oDataController = new DataAccess();

            try
            {
                for (lCaseCounter = 0; lCaseCounter < i_lMaxCaseCount; lCaseCounter++)
                {
                    // The last CreateContainer argument is true only for the three item-building
                    // types, and only when the case quantity is positive.
                    if (i_lQuantity > 0)
                    {
                        switch (i_lExplosionType)
                        {
                            case RFIDConstants.EXPLODE_CASES:
                            case RFIDConstants.EXPLODE_PALLETS:
                            case RFIDConstants.EXPLODE_PALLETS_CASE:
                                oDataController.CreateContainer(i_lOrderID,
                                                                i_lOrderLineId,
                                                                lSequencing.ToString(),
                                                                i_lParentID,
                                                                i_lQuantity,
                                                                (int)RFIDConstants.RFIDContainerType.CASE,
                                                                true);
                                break;
                            default:
                                oDataController.CreateContainer(i_lOrderID,
                                                                i_lOrderLineId,
                                                                lSequencing.ToString(),
                                                                i_lParentID,
                                                                i_lQuantity,
                                                                (int)RFIDConstants.RFIDContainerType.CASE,
                                                                false);
                                break;
                        }

                    }
                    else //Some orders do not have EachesUnitCount - we need to create the container
                        oDataController.CreateContainer(i_lOrderID,
                                                        i_lOrderLineId,
                                                        lSequencing.ToString(),
                                                        i_lParentID,
                                                        i_lQuantity,
                                                        (int)RFIDConstants.RFIDContainerType.CASE,
                                                        false);



                    switch (i_lExplosionType)
                    {
                        case RFIDConstants.EXPLODE_CASES:
                        case RFIDConstants.EXPLODE_PALLETS:
                        case RFIDConstants.EXPLODE_PALLETS_CASE:
                            // Looked up right after the case is created and before the counter
                            // moves on, so the Id belongs to this case and its items hang under
                            // it.
                            lParentID = this.GetParentId(i_lOrderID, i_lOrderLineId, lSequencing);
                            break;
                    }


                    lSequencing++;



                    switch (i_lExplosionType)
                    {
                        case RFIDConstants.EXPLODE_CASES:
                        case RFIDConstants.EXPLODE_PALLETS:
                        case RFIDConstants.EXPLODE_PALLETS_CASE:
                            // FillEaches advances lSequencing by ref, so the next case follows
                            // this case's last item: a case at 2 with 12 items uses 3 to 14, and
                            // the next case gets 15.
                            FillEaches(i_lOrderID, i_lOrderLineId, ref lSequencing, i_lQuantity, lParentID);
                            break;
                    }



                } //end for

                // The write-back happens only here, so if a create throws, the caller's counter
                // keeps its old value.
                i_lStartSequence = lSequencing;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates one ITEM container of quantity 1 per whole unit, then one more for the fraction
        /// if there is one, all under i_lParentID. Example: 3.25 starting at 7 gives items 7, 8 and
        /// 9 of 1 and item 10 of 0.25, leaving the counter at 11. A quantity of zero or less
        /// creates nothing.
        /// </summary>
        private void FillEaches(long i_lOrderID, long i_lOrderLineId, ref long i_lStartSequence, double i_dQuantity, long i_lParentID)
        {
            int lEachCounter;
            
            DataAccess oDataController = new DataAccess();

            try
            {
                for (lEachCounter = 0; lEachCounter < (int)i_dQuantity; lEachCounter++)
                {
                    oDataController.CreateContainer(i_lOrderID, i_lOrderLineId, i_lStartSequence.ToString(), i_lParentID, 1, (int)RFIDConstants.RFIDContainerType.ITEM, false);
                    // The ref counter is updated after each create, so the caller's value has
                    // already moved even if a later create throws.
                    i_lStartSequence = i_lStartSequence + 1;
                }

                // handle the remainder
                if ((i_dQuantity % 1) > 0)
                {
                    oDataController.CreateContainer(i_lOrderID, i_lOrderLineId, i_lStartSequence.ToString(), i_lParentID, (i_dQuantity % 1), (int)RFIDConstants.RFIDContainerType.ITEM, false);
                    i_lStartSequence = i_lStartSequence + 1;
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the database Id of the container whose ContainerID equals the given sequence
        /// number within the order line, or 0 when no row matches; if several match, the first row
        /// wins. i_lContainerId is a sequence number written by the Fill methods, not a database
        /// Id.
        /// </summary>
        private long GetParentId(long i_lOrderId, long i_lOrderLineId, long i_lContainerId)
        {
            long lParentId = 0;
            DataSet dsContainerDetail = null;

            ListRequest oListRequest = new ListRequest();

            oListRequest.m_sSelection = "ContainerDetailTO.Id";
            oListRequest.m_sFilterXml = "<l><op>and</op><c><n>ContainerDetailTO.OrderID</n><op>eq</op><v>" + i_lOrderId.ToString() +
                                            "</v></c><c><n>ContainerDetailTO.OrderLineID</n><op>eq</op><v>" + i_lOrderLineId.ToString() +
                                            "</v></c><c><n>ContainerDetailTO.ContainerID</n><op>eq</op><v>" + i_lContainerId.ToString() + "</v></c></l>";

            DataAccess oDataController = new DataAccess();

            try
            {
                dsContainerDetail = oDataController.GetData(oListRequest);

                if (dsContainerDetail != null && dsContainerDetail.Tables[0].Rows.Count > 0)
                    lParentId = Convert.ToInt64(dsContainerDetail.Tables[0].Rows[0]["ID"]);

                return lParentId;
            }
            catch
            {
                throw;
            }

        }

    }
}
