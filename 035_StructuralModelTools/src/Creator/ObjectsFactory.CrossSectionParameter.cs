/*
 * Turns one open-model cross-section parameter into a library cross-section by switching on the
 * type that MatrixTransform.Execute reports for it, and returns the result as an object. Every
 * branch shares the same cssFactory and the main material orMat resolved up front, and pulls its
 * values from the parameter by numeric id through CloverMarker, BooleanReader and a few other
 * readers that also receive the messages collection. Types that can carry a reference first ask
 * Canyon for one and, when it is found, build the section by name or look it up in the store
 * through ValueHolder066 instead of from dimensions. Most branches then pass the result with
 * Wharf.Execute(open) to StaticHolder048. After the switch, SentinelHolder007 is applied to any
 * non-null result. A type with no case, or a branch that builds nothing, yields null.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools.Creator
{
  using System;

  using SyneLin.OpenModel;
  using SyneLin.OpenModel.CrossSection;
  using SyneLin.OpenModel.Message;

  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Libraries.Material;

  using CI.DataModel;

  using Singletons;

  using CssType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
  using OpenCssType = SyneLin.OpenModel.CrossSection.CrossSectionType;

  /// <summary>
  /// OpenObjectsFactory
  /// </summary>
  public partial class ObjectsFactory
  {
    /// <summary>
    /// CreatorCrossSectionParameter
    /// </summary>
    private object CreatorCrossSectionParameter(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages) {
      // Runs before the store and the factory are obtained, and its return value is not kept. Keep
      // it as the first step: the code gives no sign that any later line could safely run before
      // it, and nothing here reads a result from it.
      SelfInstanceHolder078.Invoke(null, null);
      // The store is built from Holder36's result once per call. Only the ValueHolder066 lookups
      // in the OpenCatalogue case and in the six-shape group use it, and no dimension-built branch
      // receives it.
      var store = SelfInstanceHolder145.Execute(Holder36.Invoke());

      // A single factory instance is fetched per call and handed to every builder in the switch,
      // including the generic-section helpers, so all sections produced by one call share it.
      GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory = InstanceHolder03.Invoke(null);
      
      // The as cast gives null when openObj is not a CrossSectionParameter. Nothing stops at that
      // point. The only later null check on open is in the step after the switch.
      CrossSectionParameter open = openObj as CrossSectionParameter;

      // Stays null when no case assigns it. That happens for a type with no case, for NamedPolygon
      // and CompoundSpace when Canyon finds no reference, and when the inner shape switch matches
      // nothing. The method then returns null and skips the final step.
      ICrossSection crossSection = null;
      
      // Keeps its default only in branches that never assign it. The Polygon, Parabolic, Channel,
      // ChannelParametric, ChannelPolygon and NamedPolygon paths overwrite it with a value read
      // from the parameter before passing it on.
      double area = 0;
      // Only the Tube, Channel and ChannelParametric branches overwrite this flag with a
      // BooleanReader result and pass it to their builders. OpenChannel1 and OpenChannel2 read the
      // same kind of flag into their own local instead of this one.
      bool alphaBeta = false;

      // Declared without a value. Each branch that uses it first assigns it from
      // InstanceHolder0445, which C# definite-assignment rules require before it can be read.
      string name;

      // Holder1333 receives this factory, the creator, the parameter, an id, SingletonHolder0068's
      // value for the parameter, the model, the reference map and the messages. The as cast leaves
      // orMat null if the result is not an IMaterial, and that null is still passed to every
      // builder. Branches that need a second material call Holder1333 again in the same way with
      // another id.
      IMaterial orMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(18651), SingletonHolder0068.Execute(open), openModel, refMap, messages) as IMaterial;

      // Must hold a value before the switch because C# requires a ref argument to be definitely
      // assigned. Canyon may overwrite it, and ReferenceNameResolver may then replace it with
      // null.
      string mprlRef = string.Empty;
      
      // The outer switch uses this result. The six-shape group calls MatrixTransform again for its
      // inner switch rather than reusing this variable.
      var openType = MatrixTransform.Execute(open);
        
      // There is no default case, so a type without a case leaves crossSection null, and the null
      // result skips the step after the switch.
      switch (openType)
      {
        // Every path in this case goes through ValueHolder066 and the store, so a catalogue entry
        // is never built from dimensions here. Only the three arguments passed as the name vary
        // between the paths.
        case OpenCssType.OpenCatalogue:
            // Canyon reports whether the parameter carries a value under id 44971 and writes it
            // into mprlRef through the ref argument. When it reports false, the value from
            // ParameterIdFactory.FromId(44992) is looked up instead.
            if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
            {
                // The raw reference is resolved against the open model. A null result sends
                // control to the same fallback lookup as a missing reference, so both failure
                // routes produce the same call.
                mprlRef = ReferenceNameResolver.Invoke(openModel, open, mprlRef);
                if (mprlRef != null)
                {
                    // Looks the resolved name up in the store through the shared factory with the
                    // main material. The returned section is used as it comes, with no type tag
                    // set on it.
                    crossSection = ValueHolder066.Invoke(store, cssFactory, mprlRef, orMat);
                    // Only this successful lookup is passed to StaticHolder048. Neither fallback
                    // lookup in this case is, so code that depends on that step sees only resolved
                    // catalogue sections.
                    StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                }
                else
                {
                    // Reached when the reference resolves to null. It performs the same lookup
                    // with the value from id 44992 in place of the reference.
                    crossSection = ValueHolder066.Invoke(store, cssFactory, ParameterIdFactory.FromId(44992), orMat);
                }
            }
            else
            {
              // Reached when Canyon finds no reference at all. The call is identical to the
              // null-resolution fallback above.
              crossSection = ValueHolder066.Invoke(store, cssFactory, ParameterIdFactory.FromId(44992), orMat);
            }

          break;

        // These six types share one reference check. A found reference is looked up in the store
        // as in OpenCatalogue; otherwise the inner switch builds the shape from dimensions, sets a
        // type or fabrication tag and passes the section to StaticHolder048.
        case OpenCssType.OpenIShape:
        case OpenCssType.OpenTube:
        case OpenCssType.OpenAngle:
        case OpenCssType.OpenUShape:
        case OpenCssType.OpenRectangle:
        case OpenCssType.OpenCircle:

            // Unlike OpenCatalogue, neither lookup result in this group is passed to
            // StaticHolder048. Only the dimension-built sections inside the inner switch reach
            // that call.
            if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
            {
                // Resolution works as in OpenCatalogue: a non-null name is looked up, and a null
                // one falls back to the id 44992 value.
                mprlRef = ReferenceNameResolver.Invoke(openModel, open, mprlRef);
                if (mprlRef != null)
                {
                    crossSection = ValueHolder066.Invoke(store, cssFactory, mprlRef, orMat);
                }
                else
                {
                    // The fallback covers a reference that resolves to null. A missing reference
                    // never reaches here, because it goes to the dimensional branch instead.
                    crossSection = ValueHolder066.Invoke(store, cssFactory, ParameterIdFactory.FromId(44992), orMat);
                }
            }
            else
            {

                // MatrixTransform is evaluated again for the inner switch. If this second call
                // returns a value outside the six inner cases, no case runs and crossSection stays
                // null.
                var type = MatrixTransform.Execute(open);

                // Each inner case ends in a break that leaves only this inner switch. The break
                // after it then leaves the outer case.
                switch (type)
                {
                  // Seven values are read, with separate top and bottom entries for the widths,
                  // web and flange values. They go to Holder0294 in read order, followed by the
                  // material and Sentinel34's value for the parameter.
                  case OpenCssType.OpenIShape:
                    {
                      var h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                      var bTop = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                      var bBot = CloverMarker.Invoke(ParameterIdFactory.FromId(30089), open, messages);
                      var twTop = CloverMarker.Invoke(ParameterIdFactory.FromId(1014), open, messages);
                      var twBot = CloverMarker.Invoke(ParameterIdFactory.FromId(45003), open, messages);
                      var tfTop = CloverMarker.Invoke(ParameterIdFactory.FromId(45008), open, messages);
                      var tfBot = CloverMarker.Invoke(ParameterIdFactory.FromId(45023), open, messages);
                      
                      // This is the only builder in the inner switch that receives Sentinel34's
                      // value; the other five inner cases pass only dimensions and the material.
                      crossSection = Holder0294.Execute(cssFactory, h, bTop, bBot, twTop, twBot, tfTop, tfBot, orMat, Sentinel34.Execute(open));
                      // The BiSymmetrical tag is fixed by this call whatever top and bottom values
                      // were read; the code never compares them.
                      FabricationTypeSetter.Execute(crossSection, CssType.BiSymmetrical);
                      // In every dimension-built inner case the tag is set before StaticHolder048
                      // runs. Keep that order if a case is rearranged.
                      StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    break;
                  // Ids are reused with different local names across shapes: 45003 becomes twBot
                  // in the I-shape and tf here. The local name therefore does not identify an id,
                  // and changing an id in one case does not change another.
                  case OpenCssType.OpenTube:
                    {
                        var h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                        var bSide = CloverMarker.Invoke(ParameterIdFactory.FromId(30105), open, messages);
                        var tw = CloverMarker.Invoke(ParameterIdFactory.FromId(1014), open, messages);
                        var r = CloverMarker.Invoke(ParameterIdFactory.FromId(45028), open, messages);
                        var tf = CloverMarker.Invoke(ParameterIdFactory.FromId(45003), open, messages);
                        // The flag is stored in the method-wide alphaBeta and then passed to
                        // BoxSectionFactory as its sixth argument, right after tf.
                        alphaBeta = BooleanReader.Invoke(ParameterIdFactory.FromId(45033), open, messages);
                        crossSection = BoxSectionFactory.Execute(cssFactory, h, bSide, tw, r, tf, alphaBeta, orMat);
                        // The BoxSymmetrical tag is set after the build in the same way as the
                        // I-shape tag.
                        FabricationTypeSetter.Execute(crossSection, CssType.BoxSymmetrical);
                        StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    break;
                  // Nine values are read, but the builder call passes alpha2 before e, so argument
                  // order differs from read order. If a read line is moved, the call order must
                  // still be kept.
                  case OpenCssType.OpenAngle:
                      {
                        var a = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                        var bLeg = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                        var t = CloverMarker.Invoke(ParameterIdFactory.FromId(30271), open, messages);
                        var r = CloverMarker.Invoke(ParameterIdFactory.FromId(45048), open, messages);
                        var r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
                        var r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45056), open, messages);
                        var c = CloverMarker.Invoke(ParameterIdFactory.FromId(45061), open, messages);
                        var e = CloverMarker.Invoke(ParameterIdFactory.FromId(45066), open, messages);
                        var alpha2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45008), open, messages);
                      
                      // Argument order here is a, bLeg, t, r, r1, r2, c, alpha2, e, then the
                      // material.
                      crossSection = StaticHolder1323.Execute(cssFactory, a, bLeg, t, r, r1, r2, c, alpha2, e, orMat);
                      FabricationTypeSetter.Execute(crossSection, CssType.Angle);
                      StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    break;
                  // Seven values go to SingletonHolder0355 in read order. The same builder and the
                  // same UShape tag are used again by the Trapezoidal case further down, which
                  // fills them from other ids.
                  case OpenCssType.OpenUShape:
                    {
                        var h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                        var bLeg = CloverMarker.Invoke(ParameterIdFactory.FromId(30105), open, messages);
                        var r = CloverMarker.Invoke(ParameterIdFactory.FromId(45081), open, messages);
                        var r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45086), open, messages);
                        var c = CloverMarker.Invoke(ParameterIdFactory.FromId(45028), open, messages);
                        var e = CloverMarker.Invoke(ParameterIdFactory.FromId(45091), open, messages);
                        var alpha2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45008), open, messages);
                        
                        crossSection = SingletonHolder0355.Execute(cssFactory, h, bLeg, r, r1, c, e, alpha2, orMat);
                        FabricationTypeSetter.Execute(crossSection, CssType.UShape);
                        StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    break;
                  // Only two values are read, from ids 45053 and 45096, and they are passed with
                  // the material and nothing else.
                  case OpenCssType.OpenRectangle:
                    {
                        var ty = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
                        var tz = CloverMarker.Invoke(ParameterIdFactory.FromId(45096), open, messages);
                        crossSection = InstanceHolder142.Execute(cssFactory, ty, tz, orMat);
                        FabricationTypeSetter.Execute(crossSection, CssType.Rectangle);
                        StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    break;
                  // This case does not call FabricationTypeSetter. It calls Sentinel061 with the
                  // Welded fabrication type instead, so any code that reads the CssType tag set by
                  // the other inner cases gets nothing from this call.
                  case OpenCssType.OpenCircle:
                    {
                        // h1 comes from 30105 and h2 from 7559, the id that the other inner shapes
                        // read as h or a.
                        var h1 = CloverMarker.Invoke(ParameterIdFactory.FromId(30105), open, messages);
                        var h2 = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                        var tw = CloverMarker.Invoke(ParameterIdFactory.FromId(1014), open, messages);
                        var tf = CloverMarker.Invoke(ParameterIdFactory.FromId(45023), open, messages);
                        var tfr = CloverMarker.Invoke(ParameterIdFactory.FromId(45003), open, messages);
                        var r = CloverMarker.Invoke(ParameterIdFactory.FromId(45099), open, messages);
                      
                        // Six values go to the builder in read order, then the material.
                        crossSection = InstanceHolder1333.Execute(cssFactory, h1, h2, tw, tf, tfr, r, orMat);
                        Sentinel061.Execute(crossSection, GALVENO.StructModel.Libraries.CrossSection.FabricationType.Welded);
                        StaticHolder048.Execute(crossSection, Wharf.Execute(open));
                    }
                    
                    break;
                  }
                } 

              // Leaves the whole six-shape group once the inner switch or a catalogue lookup has
              // finished.
              break;

            // With a reference, the name is read again by InstanceHolder0445 under the same id
            // Canyon checked, rather than taken from mprlRef, and is then resolved before the
            // section is built by name with the area. Without a reference, the section is built
            // from values read from the parameter.
            case OpenCssType.Polygon:
            if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
              {
                // In the named path the area is read before the name. The builder receives orMat
                // first, then name and area.
                area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
                name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
                name = ReferenceNameResolver.Invoke(openModel, open, name);
                crossSection = SingletonHolder030.Execute(cssFactory, orMat, name, area, Guid.Empty, Sentinel34.Execute(open));
                StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }
              else
              {
                area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
                // The dimensional path reads five ids into locals, in the same order that
                // Parabolic and ArcRectSolid use.
                var numVertices = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                var orgX = CloverMarker.Invoke(ParameterIdFactory.FromId(45119), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(30226), open, messages);
                var dstX = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
                var dstY = CloverMarker.Invoke(ParameterIdFactory.FromId(45129), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);
                      
                // Arguments run orgX, numVertices, dstX, dstY, three literal zeros, the area read
                // first, and Sentinel34's value. Read order differs from argument order for the
                // first two values.
                crossSection = InstanceHolder1152.Execute(cssFactory, orMat, orgX, numVertices, dstX, dstY, 0, 0, 0, area, Sentinel34.Execute(open));
                // Both Polygon paths pass their result to StaticHolder048 inside their own branch
                // rather than after the if.
                StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }

              break;

            // The area is read before the reference check, so both paths use it. The single
            // StaticHolder048 call after the if covers both paths.
            case OpenCssType.Parabolic:
            {
              area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
              
              // The named path works as in Polygon: the name is re-read under id 44971, resolved,
              // and passed to FalconGroveHolder.
              if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
              {
                name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
                name = ReferenceNameResolver.Invoke(openModel, open, name);

                // Here the area comes after an empty-Guid argument, which is a different position
                // from the Polygon named builder; check the parameter order before swapping
                // builders.
                crossSection = FalconGroveHolder.Execute(cssFactory, orMat, name, Guid.Empty, area, Sentinel34.Execute(open));
              }
              else
              {
                // b is read first but passed second, after x0.
                var b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                var x0 = CloverMarker.Invoke(ParameterIdFactory.FromId(45119), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(30226), open, messages);
                var x1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
                var y0 = CloverMarker.Invoke(ParameterIdFactory.FromId(45129), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);
                
                // The builder receives x0, b, x1, y0, three literal zeros, then the area and
                // Sentinel34's value.
                crossSection = Newel.Execute(cssFactory, orMat, x0, b, x1, y0, 0, 0, 0, area, Sentinel34.Execute(open));
              }

              // Runs for either path. If the named builder returned null, the null is passed here
              // as well, since no check sits in front of this call.
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

          // The area and the flag are read up front and used by both paths. The named path builds
          // through StaticHolder59; the dimensional path builds through NarrowMarker.
          case OpenCssType.Channel:
            {
              area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
              // The flag is written to the method-wide alphaBeta and passed to whichever builder
              // runs, right after the name or the dimensions.
              alphaBeta = BooleanReader.Invoke(ParameterIdFactory.FromId(45139), open, messages);

              if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
              {
                name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
                name = ReferenceNameResolver.Invoke(openModel, open, name);
                crossSection = StaticHolder59.Execute(cssFactory, orMat, name, alphaBeta, area, Guid.Empty, Sentinel34.Execute(open));
              }
              else
              {
                // b is read before h but passed after it. Two literal zeros follow b1 in the call.
                var b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                var h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                var b1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45152), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(45157), open, messages);
                // Argument order is h, b, b1, 0, 0, alphaBeta, area, Sentinel34's value.
                crossSection = NarrowMarker.Execute(cssFactory, orMat, h, b, b1, 0, 0, alphaBeta, area, Sentinel34.Execute(open));
              }

              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }

            break;

          // Same reads and structure as Channel, with CatalogueChannelFactory and
          // ServiceHolder1272 as the builders. The break sits inside the braces, which C# allows
          // because it still ends the case section.
          case OpenCssType.ChannelParametric:
            {
              area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
              alphaBeta = BooleanReader.Invoke(ParameterIdFactory.FromId(45139), open, messages);

              if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
              {
                name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
                name = ReferenceNameResolver.Invoke(openModel, open, name);
                crossSection = CatalogueChannelFactory.Execute(cssFactory, orMat, name, alphaBeta, area, Guid.Empty, Sentinel34.Execute(open));
              }
              else
              {
                var b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                var h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                var b1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45152), open, messages);
                CloverMarker.Invoke(ParameterIdFactory.FromId(45157), open, messages);
                // The call uses the same argument layout as the NarrowMarker call in Channel: h,
                // b, b1, two zeros, the flag, then the area.
                crossSection = ServiceHolder1272.Execute(cssFactory, orMat, h, b, b1, 0, 0, alphaBeta, area, Sentinel34.Execute(open));
              }

              StaticHolder048.Execute(crossSection, Wharf.Execute(open));

              break;
            }

          // This case has no reference check. The name is always read and resolved, so a null from
          // ReferenceNameResolver reaches PebbleLedger unchanged.
          case OpenCssType.ChannelPolygon:
            {
              // The value assigned to area here is read under id 30057, not under 45102, which the
              // other area reads use.
              area = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
              name = ReferenceNameResolver.Invoke(openModel, open, name);
              crossSection = PebbleLedger.Execute(cssFactory, orMat, name, area, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

          // Reuses the UShape builder and tag with its own seven ids. b, read from 30423, takes
          // the first slot, the one that the UShape case fills with h.
          case OpenCssType.Trapezoidal:
            {
              double b = CloverMarker.Invoke(ParameterIdFactory.FromId(30423), open, messages);
              double htop = CloverMarker.Invoke(ParameterIdFactory.FromId(45162), open, messages);
              double hbot = CloverMarker.Invoke(ParameterIdFactory.FromId(45081), open, messages);
              double twtop = CloverMarker.Invoke(ParameterIdFactory.FromId(45086), open, messages);
              double twbot = CloverMarker.Invoke(ParameterIdFactory.FromId(45028), open, messages);
              double tf = CloverMarker.Invoke(ParameterIdFactory.FromId(45091), open, messages);
              double alpha2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45008), open, messages);

              // Like the inner UShape call, this builder receives no Sentinel34 value.
              crossSection = SingletonHolder0355.Execute(cssFactory, b, htop, hbot, twtop, twbot, tf, alpha2, orMat);
              FabricationTypeSetter.Execute(crossSection, CssType.UShape);
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }

            break;

          // The last three reads are scaled by 1000 before use, so a value read as 0.25 reaches
          // the builder as 250.
          case OpenCssType.TrapezoidalCurved:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45167), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45200), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45235), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45254), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45277), open, messages) * 1000;
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45302), open, messages) * 1000;
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45343), open, messages) * 1000;

              // The builder receives the values interleaved as d1, d6, d2, d7, d3, d5, d4, not in
              // read order. Renumbering the locals without changing this line would change what
              // the builder receives.
              crossSection = ArcSectionFactory.Execute(cssFactory, orMat, d1, d6, d2, d7, d3, d5, d4, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

          // Only the reference path exists. When Canyon reports false, nothing is built,
          // crossSection stays null, and the method returns null without the final step.
          case OpenCssType.NamedPolygon:
            if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
            {
              // Reads the area, then the name, and resolves the name against the model before
              // building by name.
              area = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);
              name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
              name = ReferenceNameResolver.Invoke(openModel, open, name);
              crossSection = SingletonHolder1188.Execute(cssFactory, orMat, name, area, Guid.Empty, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;
            
          // Same structure as NamedPolygon without an area; only a found reference produces a
          // section.
          case OpenCssType.CompoundSpace:
            if (Canyon.Invoke(ParameterIdFactory.FromId(44971), open, ref mprlRef))
            {
              name = InstanceHolder0445.Invoke(ParameterIdFactory.FromId(44971), open, messages);
              name = ReferenceNameResolver.Invoke(openModel, open, name);
              // The builder receives the resolved name, an empty Guid and Sentinel34's value, and
              // no dimensions.
              crossSection = InstanceHolder0523.Execute(cssFactory, orMat, name, Guid.Empty, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
              
            break;

            // d3 and d4 are scaled by 1000, so 0.4 becomes 400. The builder receives d1, d4, d2,
            // d3.
            case OpenCssType.ArcTwoWebs:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45386), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45235), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45277), open, messages) * 1000;
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45409), open, messages) * 1000;
              
              crossSection = SelfInstanceHolder106.Execute(cssFactory, orMat, d1, d4, d2, d3, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Reads its first three values from the same ids as TrapezoidalCurved, and scales the
            // last three by 1000 in the same way.
            case OpenCssType.ArcOneWeb:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45167), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45200), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45235), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45277), open, messages) * 1000;
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45302), open, messages) * 1000;
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45343), open, messages) * 1000;
              
              // The builder receives d1, d5, d2, d6, d3, d4, alternating the unscaled and scaled
              // values.
              crossSection = InstanceHolder0310.Execute(cssFactory, orMat, d1, d5, d2, d6, d3, d4, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // t is read first and passed in every branch. The value passed in the r slot depends
            // on which id SingletonHolder0668 reports for the parameter, checked first under 45053
            // and then under 30105.
            case OpenCssType.ThinWalledTube:
            {
              double t = CloverMarker.Invoke(ParameterIdFactory.FromId(1014), open, messages);
              // When 45053 is reported, its value is used unchanged as r, and 30105 is then never
              // checked.
              if (SingletonHolder0668.Invoke(ParameterIdFactory.FromId(45053), open))
              {
                double r = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
                crossSection = SentinelHolder129.Execute(cssFactory, r, t, orMat, Sentinel34.Execute(open));
              }
              else if (SingletonHolder0668.Invoke(ParameterIdFactory.FromId(30105), open))
              {
                // The value under this id is halved before use, so a value of 300 is passed as r =
                // 150.
                double r = CloverMarker.Invoke(ParameterIdFactory.FromId(30105), open, messages) / 2;
                crossSection = SentinelHolder129.Execute(cssFactory, r, t, orMat, Sentinel34.Execute(open));
              }
              else
              {
                // When neither id is reported, the literal 1000 is passed in the slot that the
                // other two branches fill with r.
                crossSection = SentinelHolder129.Execute(cssFactory, 1000d, t, orMat, Sentinel34.Execute(open));
              }

              // One StaticHolder048 call after the three-way choice covers every branch.
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Identical reads, 1000 scaling and argument order to ArcTwoWebs; only the builder,
            // InstanceHolder002, differs.
            case OpenCssType.ArcDoubleWeb:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45386), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45235), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45277), open, messages) * 1000;
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45409), open, messages) * 1000;
              
              crossSection = InstanceHolder002.Execute(cssFactory, orMat, d1, d4, d2, d3, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Five values are read. The fifth argument is derived rather than read: with d = 200
            // and d1 = 120 it is (200 - 120) / 2 = 40.
            case OpenCssType.HollowCore:
            {
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double b = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double t = CloverMarker.Invoke(ParameterIdFactory.FromId(45409), open, messages);
              double d = CloverMarker.Invoke(ParameterIdFactory.FromId(45464), open, messages);
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45495), open, messages);

              // d1 is passed third and t fourth, ahead of the derived value, so the argument order
              // is h, b, d1, t, derived value.
              crossSection = FalconMesaHolder.Execute(cssFactory, h, b, d1, t, (d - d1) / 2, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // A single value is read and passed with the material and Sentinel34's value.
            case OpenCssType.ZSection:
            {
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(30105), open, messages);
              crossSection = StaticHolder1182.Execute(cssFactory, h, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            #region GenericSections
            
            // The generic types hand the material, the parameter, the messages and the factory to
            // dedicated helpers. None of them calls StaticHolder048 in this method, and
            // Generic_IComposedSection further down follows the same pattern.
            case OpenCssType.Generic_IArbitraryShape:
              crossSection = SentinelHolder017.Invoke(orMat, open, messages, cssFactory);
              break;

            // As with the other generic helpers, the material comes first and the factory last,
            // the reverse of the builder calls above.
            case OpenCssType.Generic_IPolyhedron:
              crossSection = InstanceHolder0044.Invoke(orMat, open, messages, cssFactory);
              break;

            case OpenCssType.Generic_IMembraneSection:
              crossSection = SentinelHolder107.Invoke(orMat, open, messages, cssFactory);
              break;

            case OpenCssType.Generic_IStackSection:
              crossSection = GarnetRidgeHolder.Invoke(orMat, open, messages, cssFactory);
              break;
            
            #endregion GenericSections

            // h is read first but passed second, after b, followed by b1 and b2.
            case OpenCssType.TaperedRectangle:
            {
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
              double b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double b1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45152), open, messages);
              double b2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45157), open, messages);

              crossSection = SingletonHolder1329.Execute(cssFactory, b, h, b1, b2, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Reads the same ids in the same order as the Parabolic dimensional path and passes
            // y1, from 45134, as the fifth dimension.
            case OpenCssType.ArcRectSolid:
            {
              double b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double x0 = CloverMarker.Invoke(ParameterIdFactory.FromId(45119), open, messages);
              CloverMarker.Invoke(ParameterIdFactory.FromId(30226), open, messages);
              double x1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double y0 = CloverMarker.Invoke(ParameterIdFactory.FromId(45129), open, messages);
              double y1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);

              // Argument order is x0, b, x1, y0, y1, so b again moves behind x0.
              crossSection = InstanceHolder80.Execute(cssFactory, x0, b, x1, y0, y1, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

          // StaticHolder048 runs only when SingletonHolder032 returns false for Wharf's value.
          // OnlineAsymmetric and ArcThreeWebs use the same guard, while the other dimension-built
          // branches after the shape group call it without one.
          case OpenCssType.Cold:
            {
              var h = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var tz = CloverMarker.Invoke(ParameterIdFactory.FromId(45096), open, messages);
              // The section is built before the guard, so it is returned even when StaticHolder048
              // is skipped.
              crossSection = Sentinel031.Execute(cssFactory, h, tz, orMat, Sentinel34.Execute(open));
              if (!SingletonHolder032.Invoke(Wharf.Execute(open)))
              {
                StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }
            }

            break;

            // All six values are passed in read order, followed by the material and Sentinel34's
            // value.
            case OpenCssType.ArcRectHollow:
            {
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45119), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(30226), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45129), open, messages);
              double r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);
              crossSection = InstanceHolder0204.Execute(cssFactory, d2, d3, d4, d5, r1, r2, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Six values are passed in read order, and the StaticHolder048 step uses the same
            // guard as Cold.
            case OpenCssType.OnlineAsymmetric:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45532), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45535), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45540), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45129), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);
              crossSection = Holder0954.Execute(cssFactory, d1, d2, d3, d4, d5, d6, orMat, Sentinel34.Execute(open));
              if (!SingletonHolder032.Invoke(Wharf.Execute(open)))
              {
                StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }
            }
            break;

            // h is read first but passed last among the dimensions, after tw1 and tw2. The
            // StaticHolder048 step uses the Cold guard.
            case OpenCssType.ArcThreeWebs:
            {
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double tw1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45545), open, messages);
              double tw2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45562), open, messages);
              crossSection = Holder115.Execute(cssFactory, tw1, tw2, h, orMat, Sentinel34.Execute(open));
              if (!SingletonHolder032.Invoke(Wharf.Execute(open)))
              {
                StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }
            }
            break;

            // First of the cases that resolve a second material. SingletonHolder0362 reads a
            // reference under id 45633, and Holder1333 turns it into fabMat in the same way orMat
            // was obtained; the cast leaves fabMat null when the result is not an IMaterial.
            case OpenCssType.Tea2:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45616), open, messages);
              double r3 = CloverMarker.Invoke(ParameterIdFactory.FromId(30180), open, messages);
              double r4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45623), open, messages);
              double r5 = CloverMarker.Invoke(ParameterIdFactory.FromId(30211), open, messages);
              double r6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45628), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              // The id passed here is the one the reference was read under, not the 18651 used for
              // orMat.
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              // The literals 1 and 2 follow the two materials in this call and in every other call
              // in this method that takes fabMat.
              crossSection = Sentinel091.Execute(cssFactory, d1, h, d2, d3, d4, r1, r2, r3, r4, r5, r6, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Same ids as Tea2, plus d5 from 45652, which goes between d4 and r1 in the call.
            case OpenCssType.Tea3:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45652), open, messages);
              double r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45616), open, messages);
              double r3 = CloverMarker.Invoke(ParameterIdFactory.FromId(30180), open, messages);
              double r4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45623), open, messages);
              double r5 = CloverMarker.Invoke(ParameterIdFactory.FromId(30211), open, messages);
              double r6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45628), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = SingletonHolder0558.Execute(cssFactory, d1, h, d2, d3, d4, d5, r1, r2, r3, r4, r5, r6, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Thirteen values are passed in read order, followed by both materials. The local
            // names do not follow the id order; for example, r4 comes from 45053.
            case OpenCssType.CompoundAngleSystem:
            {
              double h1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double h2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double c2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double e2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double r3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double c3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double r4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              double e1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double e3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = Sentinel1072.Execute(cssFactory, h1, h2, d1, r1, d2, r2, c2, e2, r3, c3, r4, e1, e3, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Seven values are passed in read order with both materials; d3a and d1a are read
            // after d5 and keep that position in the call.
            case OpenCssType.TrapezoidalWithPlates:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double t1 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              double d3a = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d1a = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = PlatedSectionFactory.Execute(cssFactory, d1, t1, d2, d3, d5, d3a, d1a, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Three values are passed with both materials; t comes from 45700.
            case OpenCssType.TrapezoidalWithCoverPlate:
            {
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
              double b = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double t = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = SingletonHolder144.Execute(cssFactory, h, b, t, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d2 is passed before d1. TypeIII below reads the same eleven ids but passes d1 first,
            // so the two cases differ only in the builder and in that order.
            case OpenCssType.CompoundAngleSystemTypeII:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45718), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45725), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45732), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45739), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45746), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              // Apart from the first two, the arguments follow read order, d3 through d11.
              crossSection = ServiceHolder74.Execute(cssFactory, d2, d1, d3, d4, d5, d6, d7, d8, d9, d10, d11, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Same reads as TypeII, passed entirely in read order to TulipMarker.
            case OpenCssType.CompoundAngleSystemTypeIII:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45718), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45725), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45732), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45739), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45746), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = TulipMarker.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // alpha2 here comes from id 45053, which other cases read under names such as ty, r
            // and r1. The values are passed in read order with both materials.
            case OpenCssType.Tea1:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double h = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double alpha2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              double r1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              double r2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = Lagoon.Execute(cssFactory, d1, h, d2, d3, alpha2, r1, r2, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Twelve values are passed in read order; tfTop and tfBot come from the 45661 and
            // 45668 ids that the later Tea cases read as d1 and d2.
            case OpenCssType.OpenTrapezoidal:
            {
              double tfTop = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double tfBot = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d3a = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d4a = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d1a = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double d2a = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d2b = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double r = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = SentinelHolder046.Execute(cssFactory, tfTop, tfBot, d1, d2, d3, d4, d3a, d4a, d1a, d2a, d2b, r, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // The last three values are passed as d2a, d2b, d1a, not in the order read.
            case OpenCssType.Tea5:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d3a = CloverMarker.Invoke(ParameterIdFactory.FromId(45760), open, messages);
              double d4a = CloverMarker.Invoke(ParameterIdFactory.FromId(45769), open, messages);
              double d1a = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d2a = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d2b = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              // The first ten arguments follow read order up to d4a, and only the final three are
              // rearranged.
              crossSection = JuniperMeadowHolder.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d3a, d4a, d2a, d2b, d1a, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d9 is read before d10 and d11 but is passed after them, so the tail of the call is
            // d8, d10, d11, d9.
            case OpenCssType.Tea4:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = SingletonHolder58.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d10, d11, d9, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Fourteen values are passed in read order with both materials.
            case OpenCssType.Tea6:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d12 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              double d13 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d14 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = SingletonHolder1284.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, d12, d13, d14, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d10 is passed fifth, ahead of d5 through d9. The rest follow read order.
            case OpenCssType.Tea7:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45760), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45769), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d12 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d13 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              double d14 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d15 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = InstanceHolder1172.Execute(cssFactory, d1, d2, d3, d4, d10, d5, d6, d7, d8, d9, d11, d12, d13, d14, d15, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Ten values are passed in read order. d1 and d2 come from the same ids as d1 and t1
            // in TrapezoidalWithPlates.
            case OpenCssType.Tea8:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45778), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45718), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;
              
              crossSection = SelfInstanceHolder083.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d1 comes from 30226 and d2 from 45119, the reverse of the order in which Polygon
            // reads those ids. Six values are passed in read order.
            case OpenCssType.Tea9:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(30226), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45119), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = SingletonHolder0242.Execute(cssFactory, d1, d2, d3, d4, d5, d6, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Seven values are passed in read order; d6 comes from 30259, which Tea24 also reads.
            case OpenCssType.Tea10:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(30259), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = SingletonHolder0517.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Eleven values are passed in read order with both materials.
            case OpenCssType.Tea11:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45794), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45814), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = Holder1295.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d7 is passed third, ahead of d3 through d6. The other arguments follow read order.
            case OpenCssType.Tea12:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45794), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = AnchorBox.Execute(cssFactory, d1, d2, d7, d3, d4, d5, d6, d8, d9, d10, d11, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Same reads and argument order as Tea12; only the builder, Reef2, differs.
            case OpenCssType.Tea13:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45794), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = Reef2.Execute(cssFactory, d1, d2, d7, d3, d4, d5, d6, d8, d9, d10, d11, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Ten values are passed in read order; d2 comes from 45124, which most neighbouring
            // cases read into a later local.
            case OpenCssType.Tea14:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = Wisp.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Eight values are passed in read order; d7 comes from 45830, which Tea23 and Tea24
            // also read.
            case OpenCssType.Tea15:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45830), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45628), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = InstanceHolder1336.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Thirteen values are passed in read order with both materials.
            case OpenCssType.Tea16:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45794), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d11 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              double d12 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d13 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = InstanceHolder0383.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, d12, d13, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Nine values are passed in read order; d8 comes from 7559, read last here and first
            // in most shapes.
            case OpenCssType.Tea17:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45837), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(30074), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              var fabRef = SingletonHolder0362.Invoke(ParameterIdFactory.FromId(45633), open, messages);
              var fabMat = Holder1333.Invoke(this, creator, open, ParameterIdFactory.FromId(45633), fabRef, openModel, refMap, messages) as IMaterial;

              crossSection = InstanceHolder0492.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, orMat, fabMat, 1, 2, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Handled like the other generic types: a dedicated helper builds the section, and
            // StaticHolder048 is not called here.
            case OpenCssType.Generic_IComposedSection:
              crossSection = SingletonHolder0656.Invoke(orMat, open, messages, cssFactory);
              break;

            // Ten values are passed in read order, and no fabrication material is resolved. From
            // this case to the end of the switch, no case reads id 45633 or passes fabMat.
            case OpenCssType.Tea18:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45753), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45760), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45769), open, messages);

              crossSection = BrookMarker.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // h comes from 30057 and x0 from 7559, ids that other cases store under different
            // names. Five values are passed in read order.
            case OpenCssType.OnlineSection:
              {
                  double h = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
                  double x0 = CloverMarker.Invoke(ParameterIdFactory.FromId(7559), open, messages);
                  double d = CloverMarker.Invoke(ParameterIdFactory.FromId(45535), open, messages);
                  double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45540), open, messages);
                  double alpha = CloverMarker.Invoke(ParameterIdFactory.FromId(45134), open, messages);
                  
                  crossSection = OnlineSectionFactory.Execute(cssFactory, h, x0, d, d1, alpha, orMat, Sentinel34.Execute(open));
                  StaticHolder048.Execute(crossSection, Wharf.Execute(open));
              }
              break;

            // Ten values are passed in read order with the material and Sentinel34's value.
            case OpenCssType.OpenRectangular:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d3a = CloverMarker.Invoke(ParameterIdFactory.FromId(30180), open, messages);
              double d4a = CloverMarker.Invoke(ParameterIdFactory.FromId(45623), open, messages);
              double d2a = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d1a = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double d2b = CloverMarker.Invoke(ParameterIdFactory.FromId(45616), open, messages);
              double r = CloverMarker.Invoke(ParameterIdFactory.FromId(30211), open, messages);
                  
              crossSection = InstanceHolder0424.Execute(cssFactory, d1, d2, d3, d4, d3a, d4a, d2a, d1a, d2b, r, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Adds d2b from 45652 and passes it before d1a, so the tail of the call is d2a, d2b,
            // d1a, d2c, r rather than read order.
            case OpenCssType.OpenLrfdGirder:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d3a = CloverMarker.Invoke(ParameterIdFactory.FromId(30180), open, messages);
              double d4a = CloverMarker.Invoke(ParameterIdFactory.FromId(45623), open, messages);
              double d2a = CloverMarker.Invoke(ParameterIdFactory.FromId(45604), open, messages);
              double d1a = CloverMarker.Invoke(ParameterIdFactory.FromId(45611), open, messages);
              double d2b = CloverMarker.Invoke(ParameterIdFactory.FromId(45652), open, messages);
              double d2c = CloverMarker.Invoke(ParameterIdFactory.FromId(45616), open, messages);
              double r = CloverMarker.Invoke(ParameterIdFactory.FromId(30211), open, messages);
                  
              crossSection = OasisMarker.Execute(cssFactory, d1, d2, d3, d4, d3a, d4a, d2a, d2b, d1a, d2c, r, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d3 and d4 are both read with id 45785, so they receive whatever CloverMarker returns
            // for that id on two separate calls.
            case OpenCssType.Tea19:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);

              crossSection = SentinelHolder014.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Like Tea19, with d2 from 45821 added; d7 is passed third, ahead of d3.
            case OpenCssType.Tea20:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45785), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45803), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);

              crossSection = SingletonHolder0936.Execute(cssFactory, d1, d2, d7, d3, d4, d5, d6, d8, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Seven values are passed in read order with the material.
            case OpenCssType.Tea21:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);

              crossSection = SingletonHolder0727.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Ten values are passed in read order; the ids match those of Tea14 in a different
            // order.
            case OpenCssType.Tea22:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45684), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45693), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d10 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);

              crossSection = Holder0584.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Seven values are passed in read order with the material and Sentinel34's value.
            case OpenCssType.Tea23:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45661), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45821), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45668), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45830), open, messages);

              crossSection = ServiceHolder104.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Six values are passed in read order.
            case OpenCssType.Tea24:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45675), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45628), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(30259), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45830), open, messages);

              crossSection = Sentinel135.Execute(cssFactory, d1, d2, d3, d4, d5, d6, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Eight values are passed in read order; d1 and d2 come from 45713 and 45708, read in
            // the opposite order from Tea1.
            case OpenCssType.Tea25:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45732), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45739), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45746), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);

              crossSection = LagoonMarker.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Nine values are passed in read order with the material.
            case OpenCssType.Tea26:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45713), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45725), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45708), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45700), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45705), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45732), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45746), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45814), open, messages);
              double d9 = CloverMarker.Invoke(ParameterIdFactory.FromId(45053), open, messages);

              crossSection = SingletonHolder04.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, d9, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Six values are passed in read order; d6 comes from 45846, which no other case reads.
            case OpenCssType.Tea27:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45124), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(30057), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45599), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45585), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45592), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45846), open, messages);

              crossSection = SingletonHolder0336.Execute(cssFactory, d1, d2, d3, d4, d5, d6, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // mirrored is read under the same id that the Channel cases use for alphaBeta, but it
            // stays in a local and does not change alphaBeta.
            case OpenCssType.OpenChannel1:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              bool mirrored = BooleanReader.Invoke(ParameterIdFactory.FromId(45139), open, messages);

              // The flag goes right after the four dimensions, before the material.
              crossSection = InstanceHolder0473.Execute(cssFactory, d1, d2, d3, d4, mirrored, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Like OpenChannel1, with a fifth value from 45866 passed before the flag.
            case OpenCssType.OpenChannel2:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);
              bool mirrored = BooleanReader.Invoke(ParameterIdFactory.FromId(45139), open, messages);

              crossSection = ChannelSectionFactory.Execute(cssFactory, d1, d2, d3, d4, d5, mirrored, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d3 is passed before d2, so the builder receives d1, d3, d2, d4, d5.
            case OpenCssType.OpenChannel8:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45386), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);

              crossSection = InstanceHolder1353.Execute(cssFactory, d1, d3, d2, d4, d5, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Four values are passed in read order.
            case OpenCssType.OpenChannel6:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);

              crossSection = InstanceHolder0444.Execute(cssFactory, d1, d2, d3, d4, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Five values are passed in read order; d3 comes from 45873, which no other case
            // reads.
            case OpenCssType.OpenChannel10:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45873), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);

              crossSection = SingletonHolder0174.Execute(cssFactory, d1, d2, d3, d4, d5, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // count is read by SingletonHolder0464, the only reader in this method whose result is
            // an int. It is read second but passed after the three doubles.
            case OpenCssType.OpenChannel7:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              int count = SingletonHolder0464.Invoke(ParameterIdFactory.FromId(45884), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45897), open, messages);

              crossSection = InstanceHolder0613.Execute(cssFactory, d1, d2, d3, count, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // d2 is passed before d1, then d3 through d8 follow in read order.
            case OpenCssType.OpenChannel3:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45897), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45922), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45947), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45968), open, messages);

              crossSection = Sentinel1372.Execute(cssFactory, d2, d1, d3, d4, d5, d6, d7, d8, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // As in OpenChannel3, the first two values are swapped in the call.
            case OpenCssType.OpenChannel5:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45897), open, messages);

              crossSection = InstanceHolder0942.Execute(cssFactory, d2, d1, d3, d4, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Five values are passed in read order.
            case OpenCssType.OpenChannel4:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);

              crossSection = Sentinel0952.Execute(cssFactory, d1, d2, d3, d4, d5, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Like OpenChannel4, with a sixth value from 45102, the id that other cases read as
            // area.
            case OpenCssType.OpenChannel9:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);

              crossSection = ChannelAreaSectionFactory.Execute(cssFactory, d1, d2, d3, d4, d5, d6, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // Seven values are passed in read order.
            case OpenCssType.OpenChannel11:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45979), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45988), open, messages);

              crossSection = SingletonHolder0342.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;

            // OpenChannel11's seven reads plus an eighth from 45102, passed last before the
            // material.
            case OpenCssType.OpenChannel12:
            {
              double d1 = CloverMarker.Invoke(ParameterIdFactory.FromId(45453), open, messages);
              double d2 = CloverMarker.Invoke(ParameterIdFactory.FromId(45440), open, messages);
              double d3 = CloverMarker.Invoke(ParameterIdFactory.FromId(18603), open, messages);
              double d4 = CloverMarker.Invoke(ParameterIdFactory.FromId(45853), open, messages);
              double d5 = CloverMarker.Invoke(ParameterIdFactory.FromId(45866), open, messages);
              double d6 = CloverMarker.Invoke(ParameterIdFactory.FromId(45979), open, messages);
              double d7 = CloverMarker.Invoke(ParameterIdFactory.FromId(45988), open, messages);
              double d8 = CloverMarker.Invoke(ParameterIdFactory.FromId(45102), open, messages);

              crossSection = Sentinel0242.Execute(cssFactory, d1, d2, d3, d4, d5, d6, d7, d8, orMat, Sentinel34.Execute(open));
              StaticHolder048.Execute(crossSection, Wharf.Execute(open));
            }
            break;
      }

      // Runs after every case, including catalogue lookups and generic helpers, but only when both
      // the section and the input parameter are non-null. This also keeps a failed cast of openObj
      // from reaching ServiceHolder067.
      if (crossSection != null && open != null)
      {
        // Applies ServiceHolder067's value for the parameter to the finished section through
        // SentinelHolder007, after StaticHolder048 in the branches that call it.
        SentinelHolder007.Execute(crossSection, ServiceHolder067.Execute(open));
      }

      // Returned as object even though it is typed ICrossSection here; it is null for unmatched
      // types and for reference-only branches without a reference.
      return crossSection;
    }
  }
}
