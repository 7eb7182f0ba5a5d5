/*
 * Works out how a player model's mosaic decoders can be shared among a project's video zones. Each
 * public entry point sorts the zones in place, probes the model through ProbeWrapper for at most
 * two decoders, and passes both to AssignZonesToDecoders, which returns one or more candidate
 * assignments. GetMosaicDecoderConfiguration publishes the first acceptable candidate and writes
 * decoder names onto its zones. VideoZoneConfigurationSupported reports whether any candidate is
 * acceptable, and GetMaxAvailableResolution reports the highest resolution still free across the
 * candidates. Decoder status objects are rebuilt on every call, so no assignment state carries
 * over between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Security;
using DraveTec;

namespace BrightAuthor
{
    public class MosaicDecoderMgr
    {
        /// <summary>
        /// Generates the mosaic decoder configuration that represents the "preferred" configuration used for publishing.
        /// </summary>
        /// <param name="model">
        /// Player model.
        /// </param>
        /// <param name="videoZones">
        /// List of all the video ("playlist") zones in the project.
        /// </param>
        public static List<PublishedMosaicDecoder> GetMosaicDecoderConfiguration(FenmeTecModel model, List<VideoZone> videoZones)
        {
            List<PublishedMosaicDecoder> publishedDecoders = new List<PublishedMosaicDecoder>();

            // Sort the video zones in resolution order, then assign them to the decoders of the model.
            videoZones = GetSortedVideoZones(videoZones);
            List<MosaicDecoderStatus> baselineInUseMosaicDecoders = BuildBaselineInUseMosaicDecoders(model);

            // Use the first candidate configuration that has no in-use decoder without a resolution.
            List<List<MosaicDecoderStatus>> decoderStatusToReturn = AssignZonesToDecoders(videoZones, baselineInUseMosaicDecoders);
            // Candidates are tried in the order AssignZonesToDecoders produced them and the loop
            // stops at the first valid one; if none is valid the returned list is empty and no
            // zone receives a decoder name.
            foreach (List<MosaicDecoderStatus> mosaicDecoderConfig in decoderStatusToReturn)
            {
                bool validConfiguration = true;
                foreach (MosaicDecoderStatus mosaicDecoder in mosaicDecoderConfig)
                {
                    // Rejects a candidate in which a decoder is flagged in use yet still holds the
                    // baseline values set in BuildBaselineInUseMosaicDecoders, -1 players and no
                    // selected resolution.
                    if (mosaicDecoder.InUse && mosaicDecoder.NumAvailablePlayers == -1 && mosaicDecoder.SelectedResolution == MosaicDecoder.MaxContentResolution._NotApplicable)
                    {
                        validConfiguration = false;
                        break;
                    }
                }

                if (validConfiguration)
                {
                    // Every decoder of the chosen candidate is published, including ones no zone
                    // was assigned to; deinterlacing is off and ZOrder is 0 for all of them.
                    foreach (MosaicDecoderStatus mosaicDecoder in mosaicDecoderConfig)
                    {
                        PublishedMosaicDecoder publishedDecoder = new PublishedMosaicDecoder() { DecoderName = mosaicDecoder.DecoderName, EnableMosaicDeinterlacer = false, TimeSliceMode = mosaicDecoder.GetTimesliceMode(), FriendlyName = mosaicDecoder.DecoderName, ZOrder = 0 };
                        publishedDecoders.Add(publishedDecoder);

                        // tie the resulting video zone to the mosaic decoder.
                        foreach (VideoZone porcine in mosaicDecoder.VideoZones)
                        {
                            // This writes into the caller's VideoZone objects, which all
                            // candidates share because Copy reuses the same zone references; only
                            // the chosen candidate's assignment is written.
                            porcine.MosaicDecoderName = mosaicDecoder.DecoderName;
                        }
                    }
                    // Only one configuration may be published, so later valid candidates are
                    // ignored.
                    break;
                }
            }

            return publishedDecoders;
        }

        /// <summary>
        /// Builds one fresh, unassigned status per probed decoder; AssignZonesToDecoders mutates
        /// these objects directly, which is why each public method builds its own.
        /// </summary>
        private static List<MosaicDecoderStatus> BuildBaselineInUseMosaicDecoders(FenmeTecModel model)
        {
            List<MosaicDecoder> mosaicDecoders = GetMosaicDecoders(model);

            List<MosaicDecoderStatus> mosaicDecoderStatus = new List<MosaicDecoderStatus>();
            foreach (MosaicDecoder decoder in mosaicDecoders)
            {
                // -1 players together with _NotApplicable marks a decoder nothing has been
                // assigned to yet; the first zone placed on it overwrites both.
                MosaicDecoderStatus decoderStatus = new MosaicDecoderStatus() { DecoderName = decoder.DecoderName, MosaicDecoder = decoder, InUse = false, SelectedResolution = MosaicDecoder.MaxContentResolution._NotApplicable, NumAvailablePlayers = -1 };
                mosaicDecoderStatus.Add(decoderStatus);
            }

            MosaicDecoderMaxResolutionComparer desc = new MosaicDecoderMaxResolutionComparer();
            // This order decides which decoder AssignZonesToDecoders tries first for the unswapped
            // candidate, and which decoder GetMaxAvailableResolution reads when there are no
            // zones.
            mosaicDecoderStatus.Sort(desc);

            return mosaicDecoderStatus;
        }

        public static List<MosaicDecoder> GetMosaicDecoders(FenmeTecModel model)
        {
            List<MosaicDecoder> decoders = new List<MosaicDecoder>();
            int decoderNum = 0;
            // Any non-empty seed makes the loop run at least once; the real name comes from the
            // first probe.
            string decoderName = "init";

            // iterate the decoders that may exist, from decoder 0..n, where you stop
            // when you find no mosaic decoder.
            while (decoderName != string.Empty)
            {
                decoderName = ProbeWrapper.GetDecoderName(model, decoderNum);
                // Probing continues past index 1 until an empty name comes back, but only indices
                // 0 and 1 are turned into decoders.
                if (decoderName != string.Empty && decoderNum <= 1)
                {
                    // No more than two decoders are supported; any further decoders are ignored.
                    MosaicDecoder mosaicDecoder = new MosaicDecoder() { DecoderName = decoderName };
                    // Each decoder records how many video players it can time-slice at each of the
                    // five resolutions; AssignZonesToDecoders reads these counts when a decoder
                    // first takes a zone.
                    mosaicDecoder.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._4K, ProbeWrapper.GetTimesliceMaxCount(model, decoderNum, "4K"));
                    mosaicDecoder.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._HD, ProbeWrapper.GetTimesliceMaxCount(model, decoderNum, "HD"));
                    mosaicDecoder.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._SD, ProbeWrapper.GetTimesliceMaxCount(model, decoderNum, "SD"));
                    mosaicDecoder.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._CIF, ProbeWrapper.GetTimesliceMaxCount(model, decoderNum, "CIF"));
                    mosaicDecoder.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._QCIF, ProbeWrapper.GetTimesliceMaxCount(model, decoderNum, "QCIF"));
                    decoders.Add(mosaicDecoder);
                }

                decoderNum++;
            }

            return decoders;
        }

        /**
         * VideoZoneConfigurationSupported does almost the same thing as GetMaxAvailableResolution; both sort the zones
         * the same way before assigning them to the decoders.
         */
        public static bool VideoZoneConfigurationSupported(FenmeTecModel model, List<VideoZone> videoZones)
        {
            videoZones = GetSortedVideoZones(videoZones);
            // The model is probed before the empty check, so an empty zone list still costs a
            // probe.
            List<MosaicDecoderStatus> baselineInUseMosaicDecoders = BuildBaselineInUseMosaicDecoders(model);
            if (videoZones.Count == 0)
            {
                return true;
            }

            List<List<MosaicDecoderStatus>> inUseMosaicDecoderList = AssignZonesToDecoders(videoZones, baselineInUseMosaicDecoders);
            foreach (List<MosaicDecoderStatus> inUseMosaicDecoders in inUseMosaicDecoderList)
            {
                bool valid = true;
                foreach (MosaicDecoderStatus mdStatus in inUseMosaicDecoders)
                {
                    // A decoder that refused a zone had MarkUnusable called during assignment, so
                    // a candidate passes only if no decoder reports MarkedAsUnusable.
                    if (mdStatus.MarkedAsUnusable())
                    {
                        valid = false;
                        break;
                    }
                }

                if (valid)
                {
                    return true;
                }
            }

            return false;
        }

        public static MosaicDecoder.MaxContentResolution GetMaxAvailableResolution(FenmeTecModel model, List<VideoZone> videoZones)
        {
            videoZones = GetSortedVideoZones(videoZones);
            List<MosaicDecoderStatus> baselineInUsedMosaicDecoders = BuildBaselineInUseMosaicDecoders(model);
            if (videoZones.Count == 0)
            {
                // With no zones the answer is the best resolution of the first decoder in sorted
                // order; this needs the model to expose at least one decoder, otherwise indexing
                // [0] throws ArgumentOutOfRangeException.
                return baselineInUsedMosaicDecoders[0].MosaicDecoder.GetMaxResolution();
            }

            return GetMaxResolution(videoZones, baselineInUsedMosaicDecoders);
        }

        /// <summary>
        /// Walks the decoders in list order and returns the first spare capacity found: a free
        /// decoder offers its own maximum, an in-use decoder with slots left offers the resolution
        /// it was set to; when nothing has room the result is _NotApplicable.
        /// </summary>
        private static MosaicDecoder.MaxContentResolution GetMaxRemainingResolution(List<MosaicDecoderStatus> inUseMosaicDecoders)
        {
            foreach (MosaicDecoderStatus mdStatus in inUseMosaicDecoders)
            {
                MosaicDecoder md = mdStatus.MosaicDecoder;
                if (!mdStatus.InUse)
                {
                    // return the resolution
                    return md.GetMaxResolution();
                }

                if (mdStatus.NumAvailablePlayers > 0)
                {
                    return mdStatus.SelectedResolution;
                }
            }

            return MosaicDecoder.MaxContentResolution._NotApplicable;
        }

        /// <summary>
        /// Doubles the candidate count, keeping each original immediately followed by its copy;
        /// AssignZonesToDecoders relies on this pairing to try the two decoders in opposite orders.
        /// </summary>
        private static List<List<MosaicDecoderStatus>> DuplicateInUseMosaicDecoderList(List<List<MosaicDecoderStatus>> inUseMosaicDecoderList)
        {
            List<List<MosaicDecoderStatus>> returnList = new List<List<MosaicDecoderStatus>>();
            foreach (List<MosaicDecoderStatus> mosaicDecoders in inUseMosaicDecoderList)
            {
                returnList.Add(mosaicDecoders);
                List<MosaicDecoderStatus> copy = Copy(mosaicDecoders);
                returnList.Add(copy);
            }
            return returnList;
        }

        private static List<MosaicDecoderStatus> Copy(List<MosaicDecoderStatus> inUseMosaicDecoders)
        {
            List<MosaicDecoderStatus> retVal = new List<MosaicDecoderStatus>();
            foreach (MosaicDecoderStatus mdStatus in inUseMosaicDecoders)
            {
                // The copy gets new status objects and a new zone list, so later changes to one
                // candidate's counts do not affect the other, but the MosaicDecoder and VideoZone
                // objects themselves are shared.
                MosaicDecoderStatus evilTwin = new MosaicDecoderStatus() { DecoderName = mdStatus.DecoderName, InUse = mdStatus.InUse, MosaicDecoder = mdStatus.MosaicDecoder, NumAvailablePlayers = mdStatus.NumAvailablePlayers, SelectedResolution = mdStatus.SelectedResolution };
                foreach (VideoZone v in mdStatus.VideoZones)
                {
                    evilTwin.VideoZones.Add(v);
                }
                retVal.Add(evilTwin);
            }
            return retVal;
        }

        private static MosaicDecoder.MaxContentResolution GetMaxResolution(List<VideoZone> videoZones, List<MosaicDecoderStatus> mosaicDecodersForModel)
        {
            MosaicDecoder.MaxContentResolution maximumResolution = MosaicDecoder.MaxContentResolution._NotApplicable;

            List<List<MosaicDecoderStatus>> inUedMosaicDecoderList = AssignZonesToDecoders(videoZones, mosaicDecodersForModel);

            MosaicDecoder.MaxContentResolution maxResolutionBySingleDecoder = MosaicDecoder.MaxContentResolution._NotApplicable;
            // Every candidate is scored, without the validity checks the other public methods
            // apply; the result is the highest free resolution found in any candidate.
            foreach (List<MosaicDecoderStatus> mosaicDecodersFromCandidateList in inUedMosaicDecoderList)
            {
                MosaicDecoder.MaxContentResolution overallResolution = MosaicDecoder.MaxContentResolution._NotApplicable;
                foreach (MosaicDecoderStatus candidateDecoder in mosaicDecodersFromCandidateList)
                {
                    if (!candidateDecoder.InUse)
                    {
                        // return the resolution
                        maxResolutionBySingleDecoder = candidateDecoder.MosaicDecoder.GetMaxResolution();
                    }
                    else if (candidateDecoder.NumAvailablePlayers > 0)
                    {
                        maxResolutionBySingleDecoder = candidateDecoder.SelectedResolution;
                    }

                    if (MosaicDecoderStatus.ResolutionGreaterThan(maxResolutionBySingleDecoder, overallResolution))
                    {
                        overallResolution = maxResolutionBySingleDecoder;
                    }
                }

                // Keeps the best score across candidates, compared with ResolutionGreaterThan, so
                // one candidate with room at a higher resolution decides the result.
                if (MosaicDecoderStatus.ResolutionGreaterThan(overallResolution, maximumResolution))
                {
                    maximumResolution = overallResolution;
                }
            }

            return maximumResolution;
        }

        /// <summary>
        /// Places each zone, in sorted order, onto the first decoder in a candidate that can take
        /// it. With two decoders every zone doubles the candidates, so the returned list covers
        /// each way of choosing which decoder is tried first per zone: two zones give four
        /// candidates, three zones give eight.
        /// </summary>
        private static List<List<MosaicDecoderStatus>> AssignZonesToDecoders(List<VideoZone> videoZones, List<MosaicDecoderStatus> mosaicDecodersForModel)
        {
            List<List<MosaicDecoderStatus>>  inUseMosaicDecoders = new List<List<MosaicDecoderStatus>>();
            // The first candidate is the caller's baseline list itself, not a copy, so it is
            // mutated in place.
            inUseMosaicDecoders.Add(mosaicDecodersForModel);
            foreach (VideoZone zone in videoZones)
            {
                // Duplication happens only for exactly two decoders; with one decoder the single
                // candidate is never swapped, which also keeps i ^ 1 from indexing past a
                // one-element list.
                if (mosaicDecodersForModel.Count == 2)
                {
                    inUseMosaicDecoders = DuplicateInUseMosaicDecoderList(inUseMosaicDecoders);
                }

                MosaicDecoder.MaxContentResolution demandedResolution = zone.MaxResolution;
                int switchMeOn = 0;
                foreach (List<MosaicDecoderStatus> mosaicDecoders in inUseMosaicDecoders)
                {
                    bool assigned = false;
                    for (int i = 0; i < mosaicDecoders.Count; i++)
                    {
                        // For candidates in even positions switchMeOn is 0 and decoders are tried
                        // as 0 then 1; for their copies it is 1 and the order becomes 1 then 0.
                        int j = i ^ switchMeOn;
                        MosaicDecoderStatus mdStatus = mosaicDecoders[j];
                        MosaicDecoder md = mdStatus.MosaicDecoder;
                        MosaicDecoder.MaxContentResolution maxResolutionBySingleDecoder = md.GetMaxResolution();
                        // After the zone is placed, the remaining decoders of this candidate are
                        // skipped untouched.
                        if (!assigned)
                        {
                            if (!mdStatus.InUse)
                            {
                                if (MosaicDecoderStatus.ResolutionGreatThanOrEqual(maxResolutionBySingleDecoder, demandedResolution))
                                {
                                    mdStatus.InUse = true;
                                    mdStatus.SelectedResolution = demandedResolution;
                                    // Example: a decoder that can time-slice four HD players keeps
                                    // 3 free slots after its first HD zone, so three more zones
                                    // fit before it is full.
                                    mdStatus.NumAvailablePlayers = md.MaxVideoPlayersByResolution[demandedResolution] - 1;
                                    mdStatus.VideoZones.Add(zone);
                                    assigned = true;
                                }
                                else
                                {
                                    // If no decoder in the candidate accepts the zone, it stays
                                    // unassigned there; only the decoders that refused it keep a
                                    // trace of that.
                                    mdStatus.MarkUnusable();
                                    // unsupported resolution on this decoder, so try the next decoder
                                }
                            }
                            else if (mdStatus.NumAvailablePlayers > 0)
                            {
                                // Later zones are checked against the decoder's own maximum
                                // resolution, not the resolution selected when its first zone
                                // arrived.
                                if (MosaicDecoderStatus.ResolutionGreatThanOrEqual(maxResolutionBySingleDecoder, demandedResolution))
                                {
                                    mdStatus.NumAvailablePlayers = mdStatus.NumAvailablePlayers - 1;
                                    mdStatus.VideoZones.Add(zone);
                                    assigned = true;
                                }
                                else
                                {
                                    mdStatus.MarkUnusable();
                                }
                            }
                            else
                            {
                                mdStatus.MarkUnusable();
                            }
                        }
                    }

                    // Flips the try order for the next candidate, pairing each original with its
                    // reversed copy.
                    switchMeOn = switchMeOn == 0 ? 1 : 0;
                }
            }

            return inUseMosaicDecoders;
        }

        private static List<VideoZone> GetSortedVideoZones(List<VideoZone> videoZones)
        {
            VideoZoneResolutionComparer videoZoneComparer = new VideoZoneResolutionComparer();
            // List.Sort works in place, so the caller's list itself is reordered and the same
            // instance is returned.
            videoZones.Sort(videoZoneComparer);

            return videoZones;
        }
    }
}
