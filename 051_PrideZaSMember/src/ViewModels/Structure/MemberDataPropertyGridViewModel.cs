/*
 * Presents one structural member's settings in a property grid: its type and name, five exposure
 * classes and, for columns, the geometric imperfection and second-order-effect inputs. The
 * constructor copies values from an IMemberData. When the data is an IMemberColumnDataEc2 it also
 * copies the column-only settings; otherwise it seeds the four user coefficients with a rounded pi
 * squared. BuildProperties lays out the categories, combos and items, addressing each one by a
 * property-name string, and UpdateVisibility uses those same strings and category ids to show only
 * the rows that fit the current member type, second-order method and value types. Changing the
 * member type, the second-order method or any of the four value types rebuilds the grid, and
 * choosing a non-user value type writes a fixed coefficient into the matching computed value.
 */
using CI.ProjectData;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Controls.PropertyGrid.Editors;
using SyneLin.OpenModel.Message;
using PrideZa.WS.Diagnostics;
using Prism.Mvvm;
using System;
using System.Windows;
using SyneLin.Controls.PropertyGrid;
using PrideZa.SMemberStore;
using PrideZa.SMember.Messages;
using Redux;

namespace PrideZa.SMember.ViewModels.Structure
{
        /// <summary>
        /// Class MemberDataPropertyGridViewModel - Viewmodel for property grid
        /// </summary>
        /// <seealso cref="ReduxPropertyGridViewModelBase" />
        public class MemberDataPropertyGridViewModel : ReduxPropertyGridViewModelBase
        {
                /// <summary>
                /// Category ids are short keys, not display text; the titles shown to the user are
                /// passed separately to CreateCategory. This id is used only in BuildProperties,
                /// while the two ids below are also passed to SetVisible in UpdateVisibility, so
                /// each category's grid id and visibility key always stay the same string.
                /// </summary>
                private const string ExpClassesCategory = "ec";

                /// <summary>
                /// The geometric imperfections category
                /// </summary>
                private const string GeometricImperfectionsCategory = "gic";

                /// <summary>
                /// The second order effect category
                /// </summary>
                private const string SecondOrderEffectCategory = "soec";

                /// <summary>
                /// The edited
                /// </summary>
                private readonly bool edited;

                /// <summary>
                /// The member type
                /// </summary>
                private MemberType _memberType;

                /// <summary>
                /// The name
                /// </summary>
                private string _name;

                /// <summary>
                /// The second order effect method
                /// </summary>
                private SecondOrderEffectMethodEc2 _secondOrderEffectMethod;

                /// <summary>
                /// The value type of c0Y
                /// </summary>
                private ValueTypec0 _valueTypeOfc0Y;

                /// <summary>
                /// The valuec0Y
                /// </summary>
                private double _valuec0Y;

                /// <summary>
                /// The value type of c0Z
                /// </summary>
                private ValueTypec0 _valueTypeOfc0Z;

                /// <summary>
                /// The valuec0Z
                /// </summary>
                private double _valuec0Z;

                /// <summary>
                /// The value type of cY
                /// </summary>
                private ValueTypec _valueTypeOfcY;

                /// <summary>
                /// The valuecY
                /// </summary>
                private double _valuecY;

                /// <summary>
                /// The value type of cZ
                /// </summary>
                private ValueTypec _valueTypeOfcZ;

                /// <summary>
                /// The valuecZ
                /// </summary>
                private double _valuecZ;

                /// <summary>
                /// Initializes a new instance of the <see cref="MemberDataPropertyGridViewModel"/> class.
                /// </summary>
                /// <param name="memberData">The member data.</param>
                /// <param name="edited">if set to <c>true</c> [edited].</param>
                public MemberDataPropertyGridViewModel(IMemberData memberData, bool edited)
                        : base(null, null, null, null)
                {
                        // The flag is fixed here for the lifetime of the instance. BuildProperties
                        // reads it to decide whether the member type appears as a plain item or as
                        // a beam/column combo.
                        this.edited = edited;
                        // Name goes through its setter, so a change notification is raised. The
                        // member type is then written straight to its field, which skips the
                        // MemberType setter: the name just loaded is not overwritten with the type
                        // name, and no grid rebuild runs during construction.
                        Name = memberData.Name;
                        _memberType = memberData.MemberType;
                        // The five exposure classes are read through IExpClassesEc2 and copied
                        // into auto-properties. Those properties raise no change notification and
                        // trigger no rebuild when they are edited later.
                        var exposureClassesMember = memberData.ExpClassesMember as IExpClassesEc2;
                        Carbonation = exposureClassesMember.Carbonation;
                        Chlorides = exposureClassesMember.Chlorides;
                        ChloridesFromSea = exposureClassesMember.ChloridesFromSea;
                        FreezeThawAttack = exposureClassesMember.FreezeThawAttack;
                        ChemicalAttack = exposureClassesMember.ChemicalAttack;
                        // Only column data carries the imperfection and second-order settings. For
                        // any other member data those properties keep their default values, and
                        // the else branch seeds only the user coefficients.
                        if (memberData is IMemberColumnDataEc2 column)
                        {
                                // These two settings are plain auto-properties, so assigning them
                                // has no side effects.
                                EffectConsidered = column.EffectConsidered;
                                ImperfectionDirection = column.ImperfectionDirection;
                                // The method and the four value types are assigned to backing
                                // fields rather than through their properties, so none of the
                                // setter callbacks, such as recomputing a value or rebuilding the
                                // grid, fires while loading.
                                _secondOrderEffectMethod = column.SecondOrderEffectMethod;
                                _valueTypeOfc0Y = column.ValueTypeOfc0Y;
                                // Stored user values are rounded to four decimals with midpoints
                                // away from zero, so, for example, 9.869587 is shown as 9.8696.
                                UserValuec0Y = Math.Round(column.UserValuec0Y, 4, MidpointRounding.AwayFromZero);
                                // The computed value passes 0.0 as the user fallback. When the
                                // stored type is user, this field therefore holds 0.0, but
                                // UpdateVisibility hides it in that case. For nonsway it holds
                                // 8.0, for consolidation 9.6 and for automatic 12.0.
                                _valuec0Y = Getc0value(column.ValueTypeOfc0Y, 0.0);
                                _valueTypeOfc0Z = column.ValueTypeOfc0Z;
                                // The Z direction repeats the Y steps for c0: round the stored
                                // user value, then derive the computed value from the stored type
                                // with the same 0.0 fallback.
                                UserValuec0Z = Math.Round(column.UserValuec0Z, 4, MidpointRounding.AwayFromZero);
                                _valuec0Z = Getc0value(column.ValueTypeOfc0Z, 0.0);
                                // The c coefficients follow the same pattern through Getcvalue:
                                // constC gives 8.0, SM gives 9.6, and a stored type of user leaves
                                // the computed field at 0.0.
                                _valueTypeOfcY = column.ValueTypeOfcY;
                                UserValuecY = Math.Round(column.UserValuecY, 4, MidpointRounding.AwayFromZero);
                                _valuecY = Getcvalue(column.ValueTypeOfcY, 0.0);
                                _valueTypeOfcZ = column.ValueTypeOfcZ;
                                // The Z direction for c matches the Y direction above. Each user
                                // value is rounded independently of its computed counterpart.
                                UserValuecZ = Math.Round(column.UserValuecZ, 4, MidpointRounding.AwayFromZero);
                                _valuecZ = Getcvalue(column.ValueTypeOfcZ, 0.0);
                        }
                        else
                        {
                                // 3.14159 squared is about 9.869588, which rounds to 9.8696. Only
                                // the user values are seeded here, so the four computed fields
                                // stay at 0.0 and the value types keep their enum defaults until
                                // the user changes them.
                                var piSquared = Math.Round(Math.Pow(3.14159, 2.0), 4, MidpointRounding.AwayFromZero);

                                UserValuec0Y = piSquared;
                                UserValuec0Z = piSquared;
                                UserValuecY = piSquared;
                                UserValuecZ = piSquared;
                        }
                }

                /// <summary>
                /// Gets or sets the type of the member.
                /// </summary>
                /// <value>The type of the member.</value>
                public MemberType MemberType
                {
                        // The getter returns the field directly. The constructor fills that field
                        // without running the setter callback below.
                        get => _memberType;
                        set
                        {
                                // SetProperty runs the callback only when the new value differs
                                // from the stored one. Reselecting the current type therefore
                                // keeps a name the user has typed.
                                SetProperty(ref _memberType, value, () =>
                                {
                                        // Switching the type replaces the current name with the
                                        // type's name, so choosing column sets Name to "column".
                                        // The grid is then rebuilt for the new type.
                                        Name = SetCorrectName(value);
                                        BuildProperties();
                                });
                        }
                }

                /// <summary>
                /// Gets or sets the name.
                /// </summary>
                /// <value>The name.</value>
                public string Name
                {
                        get => _name;
                        set
                        {
                                // Name changes only raise a notification. Unlike the member type,
                                // they never rebuild the grid.
                                SetProperty(ref _name, value);
                        }
                }

                /// <summary>
                /// Gets or sets the carbonation.
                /// </summary>
                /// <value>The carbonation.</value>
                public ExposureClassEc2 Carbonation { get; set; }

                /// <summary>
                /// Gets or sets the chlorides.
                /// </summary>
                /// <value>The chlorides.</value>
                public ExposureClassEc2 Chlorides { get; set; }

                /// <summary>
                /// Gets or sets the chlorides from sea.
                /// </summary>
                /// <value>The chlorides from sea.</value>
                public ExposureClassEc2 ChloridesFromSea { get; set; }

                /// <summary>
                /// Gets or sets the freeze thaw attack.
                /// </summary>
                /// <value>The freeze thaw attack.</value>
                public ExposureClassEc2 FreezeThawAttack { get; set; }

                /// <summary>
                /// Gets or sets the chemical attack.
                /// </summary>
                /// <value>The chemical attack.</value>
                public ExposureClassEc2 ChemicalAttack { get; set; }

                /// <summary>
                /// Gets or sets the effect considered.
                /// </summary>
                /// <value>The effect considered.</value>
                public EffectConsideredType EffectConsidered { get; set; }

                /// <summary>
                /// Gets or sets the imperfection direction.
                /// </summary>
                /// <value>The imperfection direction.</value>
                public ImperfectionDirection ImperfectionDirection { get; set; }

                /// <summary>
                /// Gets or sets the second order effect method.
                /// </summary>
                /// <value>The second order effect method.</value>
                public SecondOrderEffectMethodEc2 SecondOrderEffectMethod
                {
                        get => _secondOrderEffectMethod;
                        // Changing the method rebuilds the grid so that the c0 rows or the c rows
                        // can be shown. The stored coefficients and value types are left as they
                        // are.
                        set => SetProperty(ref _secondOrderEffectMethod, value, () => { BuildProperties(); });
                }

                /// <summary>
                /// Gets or sets the type of the value of c0Y.
                /// </summary>
                /// <value>The type of the value of c0Y.</value>
                public ValueTypec0 ValueTypeOfc0Y
                {
                        get => _valueTypeOfc0Y;
                        set
                        {
                                // The callback runs only on an actual change, so reselecting the
                                // same value type neither recomputes Valuec0Y nor rebuilds.
                                SetProperty(ref _valueTypeOfc0Y, value, () =>
                                {
                                        // Getc0value returns the passed user value only for the
                                        // user type, which this guard excludes. The assigned
                                        // result is therefore always a fixed coefficient, such as
                                        // 12.0 for automatic. Switching to user leaves Valuec0Y
                                        // holding the last computed coefficient, for example 9.6
                                        // after consolidation.
                                        if (value != ValueTypec0.user)
                                                Valuec0Y = Getc0value(value, UserValuec0Y);
                                        // The rebuild runs for every change, including a switch to
                                        // user, so the user input row takes the place of the
                                        // computed row.
                                        BuildProperties();
                                });
                        }
                }

                /// <summary>
                /// Gets or sets the user valuec0Y.
                /// </summary>
                /// <value>The user valuec0Y.</value>
                public double UserValuec0Y { get; set; }

                /// <summary>
                /// Gets or sets the valuec0Y.
                /// </summary>
                /// <value>The valuec0Y.</value>
                public double Valuec0Y
                {
                        get => _valuec0Y;
                        // The setter raises a notification but triggers no rebuild. The grid shows
                        // this value on the computed row, and only the ValueTypeOfc0Y callback and
                        // the constructor write it.
                        set => SetProperty(ref _valuec0Y, value);
                }

                /// <summary>
                /// Gets or sets the type of the value of c0Z.
                /// </summary>
                /// <value>The type of the value of c0Z.</value>
                public ValueTypec0 ValueTypeOfc0Z
                {
                        get => _valueTypeOfc0Z;
                        set
                        {
                                // The Z direction mirrors ValueTypeOfc0Y: the same coefficient
                                // table applies, and Valuec0Z keeps its old value when switched to
                                // user.
                                SetProperty(ref _valueTypeOfc0Z, value, () =>
                                {
                                        if (value != ValueTypec0.user)
                                                Valuec0Z = Getc0value(value, UserValuec0Z);
                                        BuildProperties();
                                });
                        }
                }

                /// <summary>
                /// Gets or sets the user valuec0Z.
                /// </summary>
                /// <value>The user valuec0Z.</value>
                public double UserValuec0Z { get; set; }

                /// <summary>
                /// Gets or sets the valuec0Z.
                /// </summary>
                /// <value>The valuec0Z.</value>
                public double Valuec0Z
                {
                        get => _valuec0Z;
                        // Like Valuec0Y, this value is written only by the constructor and by its
                        // value-type callback.
                        set => SetProperty(ref _valuec0Z, value);
                }

                /// <summary>
                /// Gets or sets the type of the value of cY.
                /// </summary>
                /// <value>The type of the value of cY.</value>
                public ValueTypec ValueTypeOfcY
                {
                        get => _valueTypeOfcY;
                        set
                        {
                                // For cY the table comes from Getcvalue. Choosing constC writes
                                // 8.0 and choosing SM writes 9.6 into ValuecY, then the grid is
                                // rebuilt.
                                SetProperty(ref _valueTypeOfcY, value, () =>
                                {
                                        if (value != ValueTypec.user)
                                                ValuecY = Getcvalue(value, UserValuecY);
                                        BuildProperties();
                                });
                        }
                }

                /// <summary>
                /// Gets or sets the user valuecY.
                /// </summary>
                /// <value>The user valuecY.</value>
                public double UserValuecY { get; set; }

                /// <summary>
                /// Gets or sets the valuecY.
                /// </summary>
                /// <value>The valuecY.</value>
                public double ValuecY
                {
                        get => _valuecY;
                        // This value changes only as a side effect of ValueTypeOfcY or during
                        // construction, and it notifies without rebuilding.
                        set => SetProperty(ref _valuecY, value);
                }

                /// <summary>
                /// Gets or sets the type of the value of cZ.
                /// </summary>
                /// <value>The type of the value of cZ.</value>
                public ValueTypec ValueTypeOfcZ
                {
                        get => _valueTypeOfcZ;
                        set
                        {
                                // The cZ setter repeats the cY logic with its own fields.
                                SetProperty(ref _valueTypeOfcZ, value, () =>
                                {
                                        if (value != ValueTypec.user)
                                                ValuecZ = Getcvalue(value, UserValuecZ);
                                        BuildProperties();
                                });
                        }
                }

                /// <summary>
                /// Gets or sets the user valuecZ.
                /// </summary>
                /// <value>The user valuecZ.</value>
                public double UserValuecZ { get; set; }

                /// <summary>
                /// Gets or sets the valuecZ.
                /// </summary>
                /// <value>The valuecZ.</value>
                public double ValuecZ
                {
                        get => _valuecZ;
                        // Written only from the constructor and from the ValueTypeOfcZ callback.
                        set => SetProperty(ref _valuecZ, value);
                }

                /// <summary>
                /// Builds the properties.
                /// </summary>
                protected override void BuildProperties()
                {
                        // Rows are addressed by strings: the property names passed here, such as
                        // "MemberType" or "Valuec0Y", are the same strings UpdateVisibility passes
                        // to SetVisible. Renaming a property means updating both methods. The
                        // objects returned into the locals are not used further in this method.
                        PGCategory pgCategory = CreateCategory(this, "Member", "Member", null);
                        // An edited member gets the type as a plain item with its boolean argument
                        // set to true. A new member gets a combo limited to beam and column,
                        // labelled with Member.BeamString and Member.ColumnString.
                        if (edited)
                                CreateItem(this, "Member", "MemberType", "Type", null, null, true, null);
                        else
                        {
                                var items1 = new[]
                                {
                                        CreateComboItem(MemberType.beam, Member.BeamString),
                                        CreateComboItem(MemberType.column, Member.ColumnString)
                                };
                                var pgCombo = CreateCombo(this, "Member", "MemberType", "Type", null, items1,
                                        null, "Type", "Type", false, null);
                        }
                        // The Name row is a plain item with its boolean argument set to false.
                        // Typing here changes Name only until the member type is switched again.
                        var pgItem1 = CreateItem(this, "Member", "Name", "Name", null, null, false, null);

                        // UpdateVisibility has no rule for this category or its combos, so
                        // exposure classes are shown for every member type. Each combo's options
                        // come from GetExposureClassValues, keyed by the combo's own property
                        // name.
                        PGCategory pgCategory1 = CreateCategory(this, ExpClassesCategory, "Exposure classes", null);
                        var pgCombo1 = CreateCombo(this, ExpClassesCategory, "Carbonation", "Carbonation",
                                null, GetExposureClassValues("Carbonation"), null, "Type",
                                "Type", false, null);

                        var pgCombo2 = CreateCombo(this, ExpClassesCategory, "Chlorides", "Chlorides",
                                null, GetExposureClassValues("Chlorides"), null, "Type",
                                "Type", false, null);
                        var pgCombo3 = CreateCombo(this, ExpClassesCategory, "ChloridesFromSea", "Chlorides from sea",
                                null, GetExposureClassValues("ChloridesFromSea"), null, "Type",
                                "Type", false, null);
                        var pgCombo4 = CreateCombo(this, ExpClassesCategory, "FreezeThawAttack", "Freeze",
                                null, GetExposureClassValues("FreezeThawAttack"), null, "Type",
                                "Type", false, null);
                        var pgCombo5 = CreateCombo(this, ExpClassesCategory, "ChemicalAttack", "Chemical",
                                null, GetExposureClassValues("ChemicalAttack"), null, "Type",
                                "Type", false, null);

                        // The returned category is not kept. It is found again later by its id in
                        // UpdateVisibility.
                        CreateCategory(this, GeometricImperfectionsCategory, "Geometric imperfections", null);

                        // The effect-considered options use the enum names as their labels, so the
                        // grid shows AccordingToEC and NoEffect as written.
                        var items2 = new[]
                        {
                                CreateComboItem(EffectConsideredType.AccordingToEC, EffectConsideredType.AccordingToEC.ToString()),
                                CreateComboItem(EffectConsideredType.NoEffect, EffectConsideredType.NoEffect.ToString())
                        };
                        var pgCombo6 = CreateCombo(this, GeometricImperfectionsCategory, "EffectConsidered",
                                "Effect considered", null, items2, null, "Type", "Type",
                                false, null);

                        // The options are written with the fully qualified enum from
                        // GALVENO.Services.Setup.Concrete, and their labels are the enum names.
                        // The five choices include the member named ___.
                        var items3 = new[]
                        {
                                CreateComboItem(GALVENO.Services.Setup.Concrete.ImperfectionDirection.Y, ImperfectionDirection.Y.ToString()),
                                CreateComboItem(GALVENO.Services.Setup.Concrete.ImperfectionDirection.YZ, ImperfectionDirection.YZ.ToString()),
                                CreateComboItem(GALVENO.Services.Setup.Concrete.ImperfectionDirection.Z, ImperfectionDirection.Z.ToString()),
                                CreateComboItem(GALVENO.Services.Setup.Concrete.ImperfectionDirection.ZY, ImperfectionDirection.ZY.ToString()),
                                CreateComboItem(GALVENO.Services.Setup.Concrete.ImperfectionDirection.___, ImperfectionDirection.___.ToString())
                        };
                        var pgCombo7 = CreateCombo(this, GeometricImperfectionsCategory, "ImperfectionDirection",
                                "Geometric imperfections", null, items3, null, "Type",
                                "Type", false, null);

                        // This category holds both the c0 rows and the c rows. UpdateVisibility
                        // shows one set or the other depending on SecondOrderEffectMethod.
                        PGCategory pgCategory2 = CreateCategory(this, SecondOrderEffectCategory, "Second order effect", null);
                        // Only these two methods are offered. They are the two values that
                        // UpdateVisibility tests when deciding between the c0 rows and the c rows.
                        var items4 = new[]
                        {
                                CreateComboItem(SecondOrderEffectMethodEc2.OnlyC0, "Only c0"),
                                CreateComboItem(SecondOrderEffectMethodEc2.Nominal2ndOrderMethod,
                                        "Nominal 2nd order method")
                        };
                        var pgCombo8 = CreateCombo(this, SecondOrderEffectCategory, "SecondOrderEffectMethod",
                                "Second order effect method", null, items4, null, "Type",
                                "Type", false, null);

                        // The same items5 array is passed to both c0 combos, so any edit to these
                        // four options applies to the Y and Z directions alike.
                        var items5 = new[]
                        {
                                CreateComboItem(ValueTypec0.user, "User"),
                                CreateComboItem(ValueTypec0.nonsway, "Non-sway"),
                                CreateComboItem(ValueTypec0.consolidation, "Consolidation"),
                                CreateComboItem(ValueTypec0.automatic, "Automatic")
                        };
                        // Each direction gets three rows: a type combo, a user input and a
                        // computed value. The user and computed rows share the label "Y
                        // direction", and UpdateVisibility shows at most one of them at a time.
                        var pgCombo9 = CreateCombo(this, SecondOrderEffectCategory, "ValueTypeOfc0Y", "Value type",
                                null, items5, null, "Type", "Type", false, null);
                        // The user input row passes false as its eighth argument. The computed row
                        // just below passes true.
                        var pgItem2 = CreateItem(this, SecondOrderEffectCategory, "UserValuec0Y",
                                "Y direction", null, null, null, false,
                                null);
                        var pgItem3 = CreateItem(this, SecondOrderEffectCategory, "Valuec0Y", "Y direction", null, null, null,
                                true, null);
                        // The Z combo's label reads "Value type of c0Z", while the Y combo and
                        // both c combos read just "Value type".
                        var pgCombo10 = CreateCombo(this, SecondOrderEffectCategory, "ValueTypeOfc0Z", "Value type of c0Z",
                                null, items5, null, "Type", "Type", false, null);
                        var pgItem4 = CreateItem(this, SecondOrderEffectCategory, "UserValuec0Z",
                                "Z direction", null, null, null, false,
                                null);
                        // The computed Z value row pairs with the user row above, in the same way
                        // as the Y rows.
                        var pgItem5 = CreateItem(this, SecondOrderEffectCategory, "Valuec0Z", "Z direction", null, null, null,
                                true, null);
                        // The three c value types, shared by the cY and cZ combos. Their labels
                        // differ from the enum names only where text is given here.
                        var items6 = new[]
                        {
                                CreateComboItem(ValueTypec.user, "User"),
                                CreateComboItem(ValueTypec.constC, "Const C"),
                                CreateComboItem(ValueTypec.SM, "SM")
                        };
                        // The cY rows follow the same three-row pattern as c0: combo, user input,
                        // then computed value.
                        var pgCombo11 = CreateCombo(this, SecondOrderEffectCategory, "ValueTypeOfcY", "Value type",
                                null, items6, null, "Type", "Type", false, null);
                        var pgItem6 = CreateItem(this, SecondOrderEffectCategory, "UserValuecY", "Y direction",
                                null, null, null, false, null);
                        var pgItem7 = CreateItem(this, SecondOrderEffectCategory, "ValuecY", "Y direction", null, null, null, true,
                                null);

                        // The cZ combo reuses items6, so the same three options appear for both
                        // directions.
                        var pgCombo12 = CreateCombo(this, SecondOrderEffectCategory, "ValueTypeOfcZ", "Value type",
                                null, items6, null, "Type", "Type", false, null);
                        var pgItem8 = CreateItem(this, SecondOrderEffectCategory, "UserValuecZ", "Z direction",
                                null, null, null, false, null);
                        // The last row built. Its visibility depends on ValueTypeOfcZ, as set in
                        // UpdateVisibility.
                        var pgItem9 = CreateItem(this, SecondOrderEffectCategory, "ValuecZ", "Z direction", null, null, null, true,
                                null);
                }

                /// <summary>
                /// Updates the visibility.
                /// </summary>
                internal override void UpdateVisibility()
                {
                        // Everything under geometric imperfections and the second-order effect is
                        // tied to MemberType being column. For a beam, both categories and all
                        // their rows are hidden regardless of the other settings.
                        SetVisible(this, GeometricImperfectionsCategory, MemberType == MemberType.column);
                        SetVisible(this, "EffectConsidered", MemberType == MemberType.column);
                        SetVisible(this, "ImperfectionDirection", MemberType == MemberType.column);
                        SetVisible(this, SecondOrderEffectCategory, MemberType == MemberType.column);
                        SetVisible(this, "SecondOrderEffectMethod", MemberType == MemberType.column);
                        // The c0 type combos are visible only under OnlyC0.
                        SetVisible(this, "ValueTypeOfc0Y",
                                MemberType == MemberType.column && SecondOrderEffectMethod ==
                                SecondOrderEffectMethodEc2.OnlyC0);
                        // UserValuec0Y and Valuec0Y have opposite tests on ValueTypeOfc0Y, so at
                        // most one of them is visible. For example, a column with OnlyC0 and
                        // nonsway shows Valuec0Y (8.0) and hides UserValuec0Y.
                        SetVisible(this, "UserValuec0Y", MemberType == MemberType.column &&
                                                         SecondOrderEffectMethod ==
                                                         SecondOrderEffectMethodEc2.OnlyC0 && ValueTypeOfc0Y ==
                                                         ValueTypec0.user);
                        SetVisible(this, "Valuec0Y", MemberType == MemberType.column &&
                                                     SecondOrderEffectMethod ==
                                                     SecondOrderEffectMethodEc2.OnlyC0 && ValueTypeOfc0Y !=
                                                     ValueTypec0.user);
                        // The Z direction repeats the Y rules, but its own value type is checked
                        // independently. Y can show a user input while Z shows a computed value.
                        SetVisible(this, "ValueTypeOfc0Z",
                                MemberType == MemberType.column && SecondOrderEffectMethod ==
                                SecondOrderEffectMethodEc2.OnlyC0);
                        SetVisible(this, "UserValuec0Z", MemberType == MemberType.column &&
                                                         SecondOrderEffectMethod ==
                                                         SecondOrderEffectMethodEc2.OnlyC0 && ValueTypeOfc0Z ==
                                                         ValueTypec0.user);
                        SetVisible(this, "Valuec0Z", MemberType == MemberType.column &&
                                                     SecondOrderEffectMethod ==
                                                     SecondOrderEffectMethodEc2.OnlyC0 && ValueTypeOfc0Z !=
                                                     ValueTypec0.user);
                        // The c rows require Nominal2ndOrderMethod. Because the method holds a
                        // single value, the c0 rows and the c rows are never visible together.
                        SetVisible(this, "ValueTypeOfcY", MemberType == MemberType.column &&
                                                          SecondOrderEffectMethod ==
                                                          SecondOrderEffectMethodEc2.Nominal2ndOrderMethod);
                        // As with c0, the user and computed rows for cY have opposite conditions
                        // on ValueTypeOfcY.
                        SetVisible(this, "UserValuecY", MemberType == MemberType.column &&
                                                        SecondOrderEffectMethod ==
                                                        SecondOrderEffectMethodEc2.Nominal2ndOrderMethod && ValueTypeOfcY ==
                                                        ValueTypec.user);
                        SetVisible(this, "ValuecY", MemberType == MemberType.column &&
                                                    SecondOrderEffectMethod ==
                                                    SecondOrderEffectMethodEc2.Nominal2ndOrderMethod && ValueTypeOfcY !=
                                                    ValueTypec.user);
                        // The cZ rows use the same conditions as cY, but checked against
                        // ValueTypeOfcZ.
                        SetVisible(this, "ValueTypeOfcZ", MemberType == MemberType.column &&
                                                          SecondOrderEffectMethod ==
                                                          SecondOrderEffectMethodEc2.Nominal2ndOrderMethod);
                        SetVisible(this, "UserValuecZ", MemberType == MemberType.column &&
                                                        SecondOrderEffectMethod ==
                                                        SecondOrderEffectMethodEc2.Nominal2ndOrderMethod && ValueTypeOfcZ ==
                                                        ValueTypec.user);
                        // A column using the nominal method with ValueTypeOfcZ set to SM shows
                        // this row with 9.6 and hides UserValuecZ.
                        SetVisible(this, "ValuecZ", MemberType == MemberType.column &&
                                                    SecondOrderEffectMethod ==
                                                    SecondOrderEffectMethodEc2.Nominal2ndOrderMethod && ValueTypeOfcZ !=
                                                    ValueTypec.user);
                }

                /// <summary>
                /// Sets the name of the correct.
                /// </summary>
                /// <param name="current">The current.</param>
                /// <returns>System.String.</returns>
                private string SetCorrectName(MemberType current)
                {
                        // Beam and column return their enum names, "beam" and "column". Any other
                        // value yields the literal "MemberType".
                        switch (current)
                        {
                                case MemberType.beam:
                                        return MemberType.beam.ToString();
                                case MemberType.column:
                                        return MemberType.column.ToString();
                                default:
                                        return "MemberType";
                        }
                }

                /// <summary>
                /// Gets the exposure class values.
                /// </summary>
                /// <param name="type">The type.</param>
                /// <returns>ListItemData[].</returns>
                private ListItemData[] GetExposureClassValues(string type)
                {
                        // The keys must match the strings passed from BuildProperties. An unknown
                        // key returns an empty array, so the combo has no options instead of
                        // throwing.
                        switch (type)
                        {
                                case "Carbonation":
                                        // Each list starts with X0 labelled "Not specified", so
                                        // any exposure class can be left unset. The remaining
                                        // entries use the enum names as labels; carbonation offers
                                        // XC1 to XC4.
                                        return new ListItemData[]
                                        {
                                                CreateComboItem(ExposureClassEc2.X0, "Not specified"),
                                                CreateComboItem(ExposureClassEc2.XC1,
                                                        ExposureClassEc2.XC1.ToString()),
                                                CreateComboItem(ExposureClassEc2.XC2,
                                                        ExposureClassEc2.XC2.ToString()),
                                                CreateComboItem(ExposureClassEc2.XC3,
                                                        ExposureClassEc2.XC3.ToString()),
                                                CreateComboItem(ExposureClassEc2.XC4, ExposureClassEc2.XC4.ToString())
                                        };
                                // Chlorides offers X0 plus XD1 to XD3.
                                case "Chlorides":
                                        return new ListItemData[]
                                        {
                                                CreateComboItem(ExposureClassEc2.X0, "Not specified"),
                                                CreateComboItem(ExposureClassEc2.XD1, ExposureClassEc2.XD1.ToString()),
                                                CreateComboItem(ExposureClassEc2.XD2, ExposureClassEc2.XD2.ToString()),
                                                CreateComboItem(ExposureClassEc2.XD3, ExposureClassEc2.XD3.ToString())
                                        };
                                // Chlorides from sea offers X0 plus XS1 to XS3.
                                case "ChloridesFromSea":
                                        return new ListItemData[]
                                        {
                                                CreateComboItem(ExposureClassEc2.X0, "Not specified"),
                                                CreateComboItem(ExposureClassEc2.XS1, ExposureClassEc2.XS1.ToString()),
                                                CreateComboItem(ExposureClassEc2.XS2, ExposureClassEc2.XS2.ToString()),
                                                CreateComboItem(ExposureClassEc2.XS3, ExposureClassEc2.XS3.ToString())
                                        };
                                // Freeze-thaw attack offers X0 plus XF1 to XF4, the same count of
                                // entries as carbonation.
                                case "FreezeThawAttack":
                                        return new ListItemData[]
                                        {
                                                CreateComboItem(ExposureClassEc2.X0, "Not specified"),
                                                CreateComboItem(ExposureClassEc2.XF1, ExposureClassEc2.XF1.ToString()),
                                                CreateComboItem(ExposureClassEc2.XF2, ExposureClassEc2.XF2.ToString()),
                                                CreateComboItem(ExposureClassEc2.XF3, ExposureClassEc2.XF3.ToString()),
                                                CreateComboItem(ExposureClassEc2.XF4, ExposureClassEc2.XF4.ToString())
                                        };
                                // Chemical attack offers X0 plus XA1 to XA3.
                                case "ChemicalAttack":
                                        return new ListItemData[]
                                        {
                                                CreateComboItem(ExposureClassEc2.X0, "Not specified"),
                                                CreateComboItem(ExposureClassEc2.XA1, ExposureClassEc2.XA1.ToString()),
                                                CreateComboItem(ExposureClassEc2.XA2, ExposureClassEc2.XA2.ToString()),
                                                CreateComboItem(ExposureClassEc2.XA3, ExposureClassEc2.XA3.ToString())
                                        };
                                default:
                                        return Array.Empty<ListItemData>();
                        }
                }

                /// <summary>
                /// Getc0values the specified type c0.
                /// </summary>
                /// <param name="typeC0">The type c0.</param>
                /// <param name="value">The value.</param>
                /// <returns>System.Double.</returns>
                private double Getc0value(ValueTypec0 typeC0, double value)
                {
                        // The user type returns the caller's value unchanged, and the other three
                        // return fixed numbers. A value outside these four cases gets 3.14159
                        // squared unrounded, about 9.869588, unlike the constructor's rounded
                        // 9.8696.
                        switch (typeC0)
                        {
                                case ValueTypec0.user:
                                        return value;
                                case ValueTypec0.nonsway:
                                        return 8.0;
                                case ValueTypec0.consolidation:
                                        return 9.6;
                                case ValueTypec0.automatic:
                                        return 12.0;
                                default:
                                        return Math.Pow(3.14159, 2.0);
                        }
                }

                /// <summary>
                /// Getcvalues the specified type c.
                /// </summary>
                /// <param name="typeC">The type c.</param>
                /// <param name="value">The value.</param>
                /// <returns>System.Double.</returns>
                private double Getcvalue(ValueTypec typeC, double value)
                {
                        // This mirrors Getc0value with three cases: user returns the caller's
                        // value, constC returns 8.0, SM returns 9.6, and any other value gets the
                        // same unrounded 3.14159 squared.
                        switch (typeC)
                        {
                                case ValueTypec.user:
                                        return value;
                                case ValueTypec.constC:
                                        return 8.0;
                                case ValueTypec.SM:
                                        return 9.6;
                                default:
                                        return Math.Pow(3.14159, 2.0);
                        }
                }
        }
}
