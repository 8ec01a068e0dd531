/*
 * Turns parsed JSON descriptions of an external scene into runtime objects: resource handles, CGI
 * calls and DAOs, UI builder trees, and delegates built from "process" lists. Each Convert method
 * first checks the node's type field and throws VFJsonAnalyzeException on a mismatch, then reads
 * its keys and hands nested nodes to other Convert methods, so a tree is converted top-down and
 * recursively through its children. A process list becomes one combined Action plus a
 * VFExternalProcessDto that carries arguments in and a return-target text out. Operand text is
 * resolved through GetVariableDictionary: "$VAR(...)", "$PREF(...)", "$ARG(...)" and "$DELTA_TIME"
 * read current values, and any other text is a literal with an optional "#type" suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LANNEZO.Core;

namespace LANNEZO.ExternalScene {

    /// <summary>
    /// Holds no fields of its own. The only shared state it reads and writes is
    /// VFExternalVariableManager.Variables, VFExternalPreference.Prefs and whichever
    /// VFExternalProcessDto a caller passes along.
    /// </summary>
    public static class VFJsonAnalyzer {

        // BGMのJSONを解析.
        public static IVFResourceBGM ConvertBGM( VFJsonDictionary jsonDic ) {

            // A null node gives a null result rather than an error, so an optional child can be
            // passed straight in without checking it first.
            if( jsonDic == null ) {
                return null;
            }

            // The type text must equal the enum name exactly; any other value, or none, throws.
            // Unlike the resource converters further down, no resource_type is checked here.
            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            // file_name and the root/path pair read by ConvertLocalDirectory both come from this
            // same node.
            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFBGM( fileName, localDir );
            return result;
        }

        // DaoのJSONを解析.
        public static IVFDao ConvertDao( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            // A DAO node must declare the dao type, or conversion stops with the offending
            // dictionary attached to the exception.
            if( jsonDic.GetString( VFExternalDaoKey.type, string.Empty ) != VFExternalJsonType.dao.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            // The cgi child is converted before the callback check, so a malformed cgi node throws
            // VFJsonAnalyzeException even when a callback key would also be rejected. A missing
            // cgi key gives a null IVFCgi, which is handed on to the DAO.
            var cgi = ConvertCgi( jsonDic.GetJsonDic( VFExternalDaoKey.cgi ) );

            // Any callback key, whatever its value, is rejected as unsupported.
            if( jsonDic.ContainsKey( VFExternalDaoKey.callback ) ) {
                throw new VFUnsupportedException( VFExternalDaoKey.callback.ToString() );
            }

            return new VFExternalSceneArrayDao( cgi );
        }

        // DaoのリストのJSONを解析.
        public static IList<IVFDao> ConvertDaoList( VFJsonArray jsonArray ) {

            if( jsonArray == null ) {
                return null;
            }

            // Each entry goes through ConvertDao, so a null entry becomes a null item in the list,
            // and a single non-dao entry aborts the whole list with an exception.
            var result = new List<IVFDao>();

            for( int i = 0; i < jsonArray.Count; i++ ) {
                result.Add( ConvertDao( jsonArray.GetJsonDic( i ) ) );
            }

            return result;
        }

        // Daoを実行.
        public static void ExecuteDao( VFJsonDictionary jsonDic ) {
            // Needs a non-null dictionary, because ConvertDao returns null for null input and
            // Execute is then called on the result. The DAO is built and run in one step and is
            // not kept.
            var dao = ConvertDao( jsonDic );
            dao.Execute();
        }

        // PanelのリストのJSONを解析.
        public static IList<IVFPanelBuilder> ConvertPanelList( VFJsonArray jsonArray ) {

            if( jsonArray == null ) {
                return null;
            }

            // Builders are collected in array order. One bad entry ends the whole call.
            var result = new List<IVFPanelBuilder>();

            for( int i = 0; i < jsonArray.Count; i++ ) {
                var json = jsonArray.GetJsonDic( i );
                // A single null entry makes the whole method return null and discards the panels
                // already converted, whereas ConvertDaoList keeps nulls as items.
                if( json == null ) {
                    return null;
                }

                if( json.GetString( VFExternalGameObjectKey.type, string.Empty ) != VFExternalJsonType.game_object.ToString() ) {
                    throw new VFJsonAnalyzeException( json );
                }

                // Only panel and scroll_view object types are accepted. Every other object type
                // throws, including kinds that ConvertGameObjectBuilder supports, such as label or
                // button.
                if( json.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.panel.ToString() ) {
                    result.Add( ConvertPanelBuilder( json ) );
                } else if( json.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.scroll_view.ToString() ) {
                    result.Add( (IVFPanelBuilder)ConvertScrollViewBuilder( json ) );
                } else {
                    throw new VFJsonAnalyzeException( json );
                }
            }

            return result;
        }

        // JSONを解析してGameObjectを生成(再帰的に生成する).
        public static void CreateGameObject( VFJsonDictionary jsonDic, GameObject parent ) {
            // The whole builder tree is built first, with children converted inside
            // SetCommonProperty, and only then created under parent in one call. Any analysis
            // error is therefore thrown before a GameObject exists.
            ConvertGameObjectBuilder( jsonDic ).Create( parent );
        }

        // DelegateのリストのJSONを解析.
        public static VFExternalProcessDto ConvertDelegate( VFJsonArray jsonArray, VFExternalProcessDto dto = null ) {

            // result starts as null. Combining with += means a null Action from an unsupported
            // process type adds nothing, because combining with a null delegate leaves the other
            // side unchanged.
            Action result = null;
            // When a dto is passed in, it is reused and returned, so the caller sees the Args it
            // set and the ReturnValue written here on the same instance.
            dto = dto ?? new VFExternalProcessDto();

            for( int i = 0; i < jsonArray.Count; i++ ) {
                var json = jsonArray.GetJsonDic( i );

                // Null entries are skipped here, unlike in ConvertPanelList, where they abort the
                // list.
                if( json == null ) {
                    continue;
                }

                if( json.GetString( VFExternalProcessKey.type, string.Empty ) != VFExternalJsonType.process.ToString() ) {
                    throw new VFJsonAnalyzeException( json );
                }

                var processType = json.GetString( VFExternalProcessKey.process_type, string.Empty );

                // control_return is handled at conversion time, not when the Action runs. Its
                // target text goes into ReturnValue and the loop stops, so later entries are never
                // converted. Example: [assign, control_return "$VAR(ok)#bool", calc] yields an
                // Action holding only the assign, and ReturnValue "$VAR(ok)#bool", which callers
                // resolve after running it.
                if( processType == VFExternalProcessType.control_return.ToString() ) {
                    dto.ReturnValue = json.GetString( VFExternalProcessKey.target, string.Empty );
                    break;
                }

                // Actions are appended in array order, so the combined delegate runs them in that
                // order. ConvertAction gets the dto so nested steps can reach the same Args.
                result += ConvertAction( processType, json, dto );
            }

            // Process is overwritten, not appended to, so converting again with a reused dto
            // replaces the Action built before.
            dto.Process = result;

            return dto;
        }

        // Delegateを実行.
        public static void ExecuteProcess( VFJsonArray jsonArray ) {
            // Converts and runs at once, and the ReturnValue is dropped. jsonArray must not be
            // null, since ConvertDelegate reads its Count without a check.
            var dto = ConvertDelegate( jsonArray );
            if( dto != null && dto.Process != null ) {
                dto.Process();
            }
        }

        // Actionを生成.
        static Action ConvertAction( string processType, VFJsonDictionary jsonDic, VFExternalProcessDto dto ) {

            // Dispatch by exact string match on the enum names. An unknown process type returns
            // null, which ConvertDelegate's += ignores, so it adds nothing. Only assign and
            // control_if receive the dto, so only they can read the calling list's "$ARG" values.
            if( processType == VFExternalProcessType.calc.ToString() ) {
                return ConvertCalc( jsonDic );
            } else if( processType == VFExternalProcessType.assign.ToString() ) {
                return ConvertAssign( jsonDic, dto );
            } else if( processType == VFExternalProcessType.create.ToString() ) {
                return ConvertCreate( jsonDic );
            } else if( processType == VFExternalProcessType.control_if.ToString() ) {
                return ConvertIf( jsonDic, dto );
            } else if( processType == VFExternalProcessType.execute_dao.ToString() ) {
                return ConvertExecuteDao( jsonDic );
            } else if( processType == VFExternalProcessType.move_scene.ToString() ) {
                return ConvertMoveScene( jsonDic );
            } else if( processType == VFExternalProcessType.method.ToString() ) {
                return ConvertMethod( jsonDic );
            } else if( processType == VFExternalProcessType.load_scene.ToString() ) {
                return ConvertLoadScene( jsonDic );
            }

            return null;
        }

        // Calcを生成.
        static Action ConvertCalc( VFJsonDictionary jsonDic ) {

            // All four fields are plain text. The operands may be literals such as "3#int" or
            // references such as "$VAR(score)#int".
            var arg1 = jsonDic.GetString( VFExternalProcessKey.arg1, String.Empty );
            var arg2 = jsonDic.GetString( VFExternalProcessKey.arg2, String.Empty );
            var calcOp = jsonDic.GetString( VFExternalProcessKey.calc_operator, String.Empty );
            var target = jsonDic.GetString( VFExternalProcessKey.target, String.Empty );

            // arg1, the operator and the target are required for every operator. arg2 is checked
            // per operator below, because "!" uses only arg1.
            if( string.IsNullOrEmpty( arg1 ) ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }
            if( string.IsNullOrEmpty( calcOp ) ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }
            if( string.IsNullOrEmpty( target ) ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            // Operand types come from the "#" suffix and are fixed now, while the values are read
            // each time the returned Action runs. So "$VAR(hp)#int" always yields the variable's
            // current value, read as an int.
            var arg1Type = GetType( arg1 );
            var arg2Type = GetType( arg2 );

            switch( calcOp ) {
                // Each case returns a closure that computes the result and stores it through
                // SetValue. The result is kept only when target starts with "$VAR" or "$PREF".
                case "+":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, CalcAddition( arg1, arg2, arg1Type, arg2Type ) );
                case "-":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, CalcSubtraction( arg1, arg2, arg1Type, arg2Type ) );
                case "*":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, CalcMultiplication( arg1, arg2, arg1Type, arg2Type ) );
                case "/":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, CalcDivision( arg1, arg2, arg1Type, arg2Type ) );
                case "%":
                    // "%" skips the arg2 check, and CalcSurplus always throws
                    // VFUnsupportedException, so the error surfaces only when the Action runs, not
                    // during conversion.
                    return () => SetValue( target, CalcSurplus( arg1, arg2, arg1Type, arg2Type ) );
                case "||":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeOrCondition( arg1, arg2, arg1Type, arg2Type ) );
                case "&&":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeAndCondition( arg1, arg2, arg1Type, arg2Type ) );
                case "<":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeLessThan( arg1, arg2, arg1Type, arg2Type ) );
                case ">":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeGreaterThan( arg1, arg2, arg1Type, arg2Type ) );
                case "<=":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeLessEqual( arg1, arg2, arg1Type, arg2Type ) );
                case ">=":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeGreaterEqual( arg1, arg2, arg1Type, arg2Type ) );
                case "==":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeEqual( arg1, arg2, arg1Type, arg2Type ) );
                case "!=":
                    if( string.IsNullOrEmpty( arg2 ) ) {
                        throw new VFJsonAnalyzeException( jsonDic );
                    }
                    return () => SetValue( target, JudgeNotEqual( arg1, arg2, arg1Type, arg2Type ) );
                case "!":
                    // "!" is the only unary operator, so arg2 and its type are ignored for it.
                    return () => SetValue( target, JudgeNot( arg1, arg1Type ) );
                default:
                    break;
            }

            // An unrecognised operator returns null, which ConvertDelegate combines away without
            // any error.
            return null;
        }

        // 加算の結果を取得.
        static object CalcAddition( string arg1, string arg2, Type arg1Type, Type arg2Type ) {
            // The result type is chosen by the operand pair. int with int stays int, an int/long
            // mix widens to long, a float with any numeric type becomes float, and anything else
            // concatenates the resolved strings. Example: "3#int" + "2.5#float" yields a float,
            // and "1#int" + "x" resolves both as strings, giving "1x".
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) + GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) + GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) + GetFloatValue( arg2 );
            }
            return GetStringValue( arg1 ) + GetStringValue( arg2 );
        }

        // 減算の結果を取得.
        static object CalcSubtraction( string arg1, string arg2, Type arg1Type, Type arg2Type ) {
            // Uses the same promotion as addition, but a pair that is not numeric throws, since
            // strings have no subtraction.
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) - GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) - GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) - GetFloatValue( arg2 );
            }
            throw new VFJsonAnalyzeException( "Cannot do subtraction : arg1 = " + arg1 + ", arg2 = " + arg2 );
        }

        // 乗算の結果を取得.
        static object CalcMultiplication( string arg1, string arg2, Type arg1Type, Type arg2Type ) {
            // Same promotion rules again. A bool or string operand throws once the Action runs.
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) * GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) * GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) * GetFloatValue( arg2 );
            }
            throw new VFJsonAnalyzeException( "Cannot do multiplication : arg1 = " + arg1 + ", arg2 = " + arg2 );
        }

        // 除算の結果を取得.
        static object CalcDivision( string arg1, string arg2, Type arg1Type, Type arg2Type ) {
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                // Integer division truncates for int and long pairs, so "7#int" / "2#int" stores
                // 3, while a float on either side keeps the fraction. A zero divisor in the int or
                // long branch raises DivideByZeroException when the Action runs.
                return GetIntValue( arg1 ) / GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) / GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) / GetFloatValue( arg2 );
            }
            throw new VFJsonAnalyzeException( "Cannot do division : arg1 = " + arg1 + ", arg2 = " + arg2 );
        }

        // mod演算の結果を取得.
        static object CalcSurplus( string arg1, string arg2, Type arg1Type, Type arg2Type ) {
            throw new VFUnsupportedException( "Jsonでの%演算処理" );
        }

        // "OR"演算の判定.
        static bool JudgeOrCondition( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Both operand suffixes must be "#bool". The short-circuit || means arg2's value is
            // not read when arg1 is true, but its type is still checked first.
            if( !( arg1Type == typeof( bool ) ) || !( arg2Type == typeof( bool ) ) ) {
                throw new VFJsonAnalyzeException( "'OR' can judge only bool variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            return GetBoolValue( arg1 ) || GetBoolValue( arg2 );
        }

        // "AND"演算の判定.
        static bool JudgeAndCondition( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Same bool-only rule as OR. With && the value of arg2 is not read when arg1 is false.
            if( !( arg1Type == typeof( bool ) ) || !( arg2Type == typeof( bool ) ) ) {
                throw new VFJsonAnalyzeException( "'AND' can judge only bool variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            return GetBoolValue( arg1 ) && GetBoolValue( arg2 );
        }

        // "Less Than"演算の判定.
        static bool JudgeLessThan( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Ordering comparisons accept only int, long or float suffixes on both sides. Every
            // numeric pair matches one promotion, checked here float first, then long, then int;
            // the three sets do not overlap, so the order does not change the result.
            if( !( arg1Type == typeof( int ) || arg1Type == typeof( float ) || arg1Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Less Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }
            if( !( arg2Type == typeof( int ) || arg2Type == typeof( float ) || arg2Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Less Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) < GetFloatValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) < GetLongValue( arg2 );
            } else if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) < GetIntValue( arg2 );
            }

            return false;
        }

        // "Greater Than"演算の判定.
        static bool JudgeGreaterThan( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Same numeric-only checks and promotion order as JudgeLessThan.
            if( !( arg1Type == typeof( int ) || arg1Type == typeof( float ) || arg1Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Greater Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }
            if( !( arg2Type == typeof( int ) || arg2Type == typeof( float ) || arg2Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Greater Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) > GetFloatValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) > GetLongValue( arg2 );
            } else if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) > GetIntValue( arg2 );
            }

            return false;
        }

        // "Less Equal"演算の判定.
        static bool JudgeLessEqual( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Same checks and promotion as JudgeLessThan, with <= as the test.
            if( !( arg1Type == typeof( int ) || arg1Type == typeof( float ) || arg1Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Less Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }
            if( !( arg2Type == typeof( int ) || arg2Type == typeof( float ) || arg2Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Less Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) <= GetFloatValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) <= GetLongValue( arg2 );
            } else if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) <= GetIntValue( arg2 );
            }

            return false;
        }

        // "Greater Equal"演算の判定.
        static bool JudgeGreaterEqual( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Same checks and promotion as JudgeLessThan, with >= as the test.
            if( !( arg1Type == typeof( int ) || arg1Type == typeof( float ) || arg1Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Greater Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }
            if( !( arg2Type == typeof( int ) || arg2Type == typeof( float ) || arg2Type == typeof( long ) ) ) {
                throw new VFJsonAnalyzeException( "'Greater Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2 );
            }

            if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) >= GetFloatValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) >= GetLongValue( arg2 );
            } else if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) >= GetIntValue( arg2 );
            }

            return false;
        }

        // "Equal"演算の判定.
        static bool JudgeEqual( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Equality has no type check. Numeric pairs compare after promotion, so "1#int"
            // against "1#long" compares as long. All other pairs, bool included, compare their
            // resolved strings.
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) == GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) == GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) == GetFloatValue( arg2 );
            }

            return GetStringValue( arg1 ) == GetStringValue( arg2 );
        }

        // "Not Equal"演算の判定.
        static bool JudgeNotEqual( string arg1, string arg2, Type arg1Type, Type arg2Type ) {

            // Mirrors JudgeEqual, with the same promotion and the same string fallback.
            if( IsCalcResultInt( arg1Type, arg2Type ) ) {
                return GetIntValue( arg1 ) != GetIntValue( arg2 );
            } else if( IsCalcResultLong( arg1Type, arg2Type ) ) {
                return GetLongValue( arg1 ) != GetLongValue( arg2 );
            } else if( IsCalcResultFloat( arg1Type, arg2Type ) ) {
                return GetFloatValue( arg1 ) != GetFloatValue( arg2 );
            }

            return GetStringValue( arg1 ) != GetStringValue( arg2 );
        }

        // "NOT"演算の判定.
        static bool JudgeNot( string arg1, Type arg1Type ) {

            // NOT needs a "#bool" suffix on arg1. Any other type is rejected when the Action runs.
            if( !( arg1Type == typeof( bool ) ) ) {
                throw new VFJsonAnalyzeException( "'NOT' can invert only bool variable : arg1 = " + arg1 );
            }

            return !GetBoolValue( arg1 );
        }

        // 演算結果が int かどうか.
        static bool IsCalcResultInt( Type arg1Type, Type arg2Type ) {
            // int only when both sides are int. A string or bool on either side falls through
            // every one of these helpers.
            return ( arg1Type == typeof( int ) && arg2Type == typeof( int ) );
        }

        // 演算結果が float かどうか.
        static bool IsCalcResultFloat( Type arg1Type, Type arg2Type ) {
            // float wins whenever one side is float and the other is any numeric type. A float
            // paired with bool or string is not listed and falls through.
            return ( arg1Type == typeof( float ) && arg2Type == typeof( float ) )
                || ( arg1Type == typeof( int ) && arg2Type == typeof( float ) )
                || ( arg1Type == typeof( float ) && arg2Type == typeof( int ) )
                || ( arg1Type == typeof( float ) && arg2Type == typeof( long ) )
                || ( arg1Type == typeof( long ) && arg2Type == typeof( float ) );
        }

        // 演算結果が long かどうか.
        static bool IsCalcResultLong( Type arg1Type, Type arg2Type ) {
            // long covers long with long or int. No float is involved, so this never overlaps the
            // float case.
            return ( arg1Type == typeof( long ) && arg2Type == typeof( long ) )
                || ( arg1Type == typeof( int ) && arg2Type == typeof( long ) )
                || ( arg1Type == typeof( long ) && arg2Type == typeof( int ) );
        }

        // 型の取得.
        static Type GetType( string str ) {
            // Takes the text after the last '#'. For example, "$VAR(a#b)#float" gives "float".
            // Text with no '#' comes back whole from Split, so "hello" maps to string, and an
            // unknown suffix such as "#double" also falls back to string.
            var typeStr = str.Split( '#' )[str.Split( '#' ).Length - 1];

            switch( typeStr ) {
                case "int":
                    return typeof( int );
                case "float":
                    return typeof( float );
                case "bool":
                    return typeof( bool );
                case "long":
                    return typeof( long );
            }
            return typeof( string );
        }

        // Assignを生成.
        static Action ConvertAssign( VFJsonDictionary jsonDic, VFExternalProcessDto dto ) {
            // Both texts are captured at conversion. value is resolved on each run with the list's
            // dto, so "$ARG(0)" reads the current argument. GetObjectValue hands back whatever
            // object the source dictionary holds, without any conversion by the '#' suffix.
            var target = jsonDic.GetString( VFExternalProcessKey.target, string.Empty );
            var value = jsonDic.GetString( VFExternalProcessKey.value, string.Empty );
            return () => SetValue( target, GetObjectValue( value, dto ) );
        }

        // Createを生成.
        static Action ConvertCreate( VFJsonDictionary jsonDic ) {
            // Builders are converted once here, and the same builder instances are reused each
            // time the Action runs. Each Create is called without a parent.
            var target = ConvertGameObjectList( jsonDic.GetJsonArray( VFExternalProcessKey.game_object ) );
            return () => {
                foreach( var o in target ) {
                    o.Create();
                }
            };
        }

        // MoveSceneを生成.
        static Action ConvertMoveScene( VFJsonDictionary jsonDic ) {
            // The key must be present. Its value is resolved now, at conversion, so a "$VAR(...)"
            // scene name reads the variable's value at that moment, not when the Action runs.
            if( !jsonDic.ContainsKey( VFExternalProcessKey.scene_name ) ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }
            var sceneName = GetStringValue( jsonDic.GetString( VFExternalProcessKey.scene_name, string.Empty ) );
            return () => VFExternalVariableManager.MoveScene( sceneName );
        }

        // LoadSceneを生成.
        static Action ConvertLoadScene( VFJsonDictionary jsonDic ) {

            IVFDao dao = null;

            // Both sources may be given. The cgi branch runs second and replaces the file DAO, so
            // cgi wins. With neither source, conversion throws.
            if( jsonDic.ContainsKey( VFExternalProcessKey.file ) ) {
                var resource = ConvertOtherResource( jsonDic.GetJsonDic( VFExternalProcessKey.file ) );
                // When loading completes, the JSON becomes a new VFExternalScene and Move is
                // called, which hands control to the next scene description.
                dao = new VFJsonFileReadDicDao( resource, ( json ) => {
                    var analyzer = new VFExternalScene( json );
                    analyzer.Move();
                } );
            }

            if( jsonDic.ContainsKey( VFExternalProcessKey.cgi ) ) {
                var cgi = ConvertCgi( jsonDic.GetJsonDic( VFExternalProcessKey.cgi ) );
                dao = new VFExternalSceneDicDao( cgi, ( json ) => {
                    var analyzer = new VFExternalScene( json );
                    analyzer.Move();
                } );
            }

            if( dao == null ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            return () => dao.Execute();
        }

        // Daoを生成.
        static Action ConvertExecuteDao( VFJsonDictionary jsonDic ) {
            // The DAO is built once and executed on every run of the Action. A missing dao key
            // makes ConvertDao return null.
            var dao = ConvertDao( jsonDic.GetJsonDic( VFExternalProcessKey.dao ) );
            return () => dao.Execute();
        }

        // Methodを生成.
        static Action ConvertMethod( VFJsonDictionary jsonDic ) {
            // Same timing as ConvertMoveScene: the method key is resolved at conversion, not when
            // the Action runs.
            if( !jsonDic.ContainsKey( VFExternalProcessKey.method_key ) ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }
            var methodKey = GetStringValue( jsonDic.GetString( VFExternalProcessKey.method_key, string.Empty ) );
            return () => VFExternalVariableManager.ExecuteMethod( methodKey );
        }

        // Ifを生成.
        static Action ConvertIf( VFJsonDictionary jsonDic, VFExternalProcessDto dto ) {

            // Everything inside is deferred. judge is resolved on each run, and the chosen
            // branch's process list is converted anew every time, so control_return inside a
            // branch is re-read per run.
            return () => {
                if( GetBoolValue( jsonDic.GetString( VFExternalProcessKey.judge, string.Empty ) ) ) {
                    var processes = jsonDic.GetJsonArray( VFExternalProcessKey.process );
                    if( processes != null ) {
                        // The branch gets its own dto, which shares the outer Args array and
                        // starts from the outer ReturnValue. After it runs, its ReturnValue is
                        // copied back, so a control_return inside the branch becomes the enclosing
                        // list's return. This happens at run time, after the outer conversion, so
                        // it overrides any control_return the outer list set.
                        var tmp = VFJsonAnalyzer.ConvertDelegate( processes, NewBranchDto( dto ) );
                        if( tmp.Process != null ) {
                            tmp.Process();
                        }

                        if( dto != null ) {
                            dto.ReturnValue = tmp.ReturnValue;
                        }
                    }

                } else {
                    // else_process mirrors the then branch. If the taken branch has no list, the
                    // Action does nothing.
                    var processes = jsonDic.GetJsonArray( VFExternalProcessKey.else_process );
                    if( processes != null ) {
                        var tmp = VFJsonAnalyzer.ConvertDelegate( processes, NewBranchDto( dto ) );
                        if( tmp.Process != null ) {
                            tmp.Process();
                        }

                        if( dto != null ) {
                            dto.ReturnValue = tmp.ReturnValue;
                        }
                    }
                }
            };
        }

        // 分岐用のDtoを生成.
        static VFExternalProcessDto NewBranchDto( VFExternalProcessDto dto ) {
            // Copies only Args and ReturnValue; Process starts empty and ConvertDelegate fills it.
            // Args is assigned by reference, so the branch reads the same array object as the
            // outer dto.
            var branch = new VFExternalProcessDto();
            if( dto != null ) {
                branch.Args = dto.Args;
                branch.ReturnValue = dto.ReturnValue;
            }
            return branch;
        }

        // GameObjectBuilderを生成.
        static IVFGameObjectBuilder ConvertGameObjectBuilder( VFJsonDictionary jsonDic ) {

            // A null child entry becomes a null builder in ConvertGameObjectList rather than an
            // error.
            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalGameObjectKey.type, string.Empty ) != VFExternalJsonType.game_object.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            // object_type is read again for each comparison. The first six kinds get a builder
            // with common properties set. input and prefab throw from their property setters after
            // common properties are applied, movie, purchase and web_view throw unsupported, and
            // any other text throws VFJsonAnalyzeException.
            if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.panel.ToString() ) {
                return ConvertPanelBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.scroll_view.ToString() ) {
                return ConvertScrollViewBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.image.ToString() ) {
                return ConvertImageBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.button.ToString() ) {
                return ConvertButtonBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.label.ToString() ) {
                return ConvertLabelBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.input.ToString() ) {
                return ConvertInputBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.prefab.ToString() ) {
                return ConvertPrefabBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.movie.ToString() ) {
                return ConvertMovieBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.purchase.ToString() ) {
                return ConvertPurchaseBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.web_view.ToString() ) {
                return ConvertWebViewBuilder( jsonDic );
            } else if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) == VFExternalGameObjectType.lwf.ToString() ) {
                return ConvertLwfBuilder( jsonDic );
            }


            throw new VFJsonAnalyzeException( jsonDic );
        }

        // PanelBuilderを生成.
        static IVFPanelBuilder ConvertPanelBuilder( VFJsonDictionary jsonDic ) {

            // Common properties go first, then the panel-specific ones. Both write into the same
            // builder, and a throw from either aborts the conversion.
            var builder = new VFPanelBuilder();
            SetCommonProperty( builder, jsonDic );
            SetPanelProperty( builder, jsonDic );

            return builder;
        }

        // ScrollViewBuilderを生成.
        static VFScrollViewBuilder ConvertScrollViewBuilder( VFJsonDictionary jsonDic ) {

            var builder = new VFScrollViewBuilder();
            SetCommonProperty( builder, jsonDic );
            SetScrollViewProperty( builder, jsonDic );

            return builder;
        }

        // ImageBuilderを生成.
        static IVFGameObjectBuilder ConvertImageBuilder( VFJsonDictionary jsonDic ) {

            var builder = new VFGameObjectBuilder();
            SetCommonProperty( builder, jsonDic );
            SetImageProperty( builder, jsonDic );

            return builder;
        }

        // ButtonBuilderを生成.
        static IVFGameObjectBuilder ConvertButtonBuilder( VFJsonDictionary jsonDic ) {

            // A button is handled as an image plus button settings, so it accepts every image key
            // (texture, sprite, flick and pinch handlers) besides se, the state colours and the
            // click handlers.
            var builder = new VFButtonBuilder();
            SetCommonProperty( builder, jsonDic );
            SetImageProperty( builder, jsonDic );
            SetButtonProperty( builder, jsonDic );

            return builder;
        }

        // LabelBuilderを生成.
        static IVFGameObjectBuilder ConvertLabelBuilder( VFJsonDictionary jsonDic ) {

            var builder = new VFLabelBuilder();
            SetCommonProperty( builder, jsonDic );
            SetLabelProperty( builder, jsonDic );

            return builder;
        }

        // InputBuilderを生成.
        static IVFGameObjectBuilder ConvertInputBuilder( VFJsonDictionary jsonDic ) {

            var builder = new VFInputBuilder();
            SetCommonProperty( builder, jsonDic );
            SetInputProperty( builder, jsonDic );

            return builder;
        }

        // PrefabBuilderを生成.
        static IVFGameObjectBuilder ConvertPrefabBuilder( VFJsonDictionary jsonDic ) {

            var builder = new VFPrefabBuilder();
            SetCommonProperty( builder, jsonDic );
            SetPrefabProperty( builder, jsonDic );

            return builder;
        }

        // LwfBuilderを生成.
        static IVFGameObjectBuilder ConvertLwfBuilder( VFJsonDictionary jsonDic ) {

            // Repeats the type and object_type checks already made by ConvertGameObjectBuilder, so
            // nodes are also rejected when this is called directly.
            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalGameObjectKey.type, string.Empty ) != VFExternalJsonType.game_object.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalGameObjectKey.object_type, string.Empty ) != VFExternalGameObjectType.lwf.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            #region resource

            // The lwf child node carries file_name and the root/path pair that
            // ConvertLocalDirectory reads.
            var resourceDic = jsonDic.GetJsonDic( VFExternalGameObjectKey.lwf );
            var fileName = resourceDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( resourceDic );

            #endregion

            #region repeat

            // is_repeat goes through GetBoolValue, so it may be a literal such as "true#bool" or a
            // variable reference.
            var isRepeat = GetBoolValue( jsonDic.GetString( VFExternalGameObjectKey.is_repeat, string.Empty ) );

            #endregion

            #region callback

            Action action = null;
            // The callback list is converted now. The closure runs its Process only if the list
            // produced one.
            var callback = jsonDic.GetJsonArray( VFExternalGameObjectKey.callback );

            if( callback != null ) {
                var deleg = ConvertDelegate( callback );
                action += () => {
                    if( deleg.Process != null ) {
                        deleg.Process();
                    }
                };
            }

            #endregion

            // 準備中.
            var builder = default( AbstractVFGameObjectBuilder );

            SetCommonProperty( builder, jsonDic );

            return builder;
        }

        // MovieBuilderを生成.
        static IVFGameObjectBuilder ConvertMovieBuilder( VFJsonDictionary jsonDic ) {
            // The dispatcher recognises this object type, but it is rejected here with
            // VFUnsupportedException naming the type.
            throw new VFUnsupportedException( VFExternalGameObjectType.movie.ToString() );
        }

        // PurchaseBuilderを生成.
        static IVFGameObjectBuilder ConvertPurchaseBuilder( VFJsonDictionary jsonDic ) {
            throw new VFUnsupportedException( VFExternalGameObjectType.purchase.ToString() );
        }

        // WebVIewBuilderを生成.
        static IVFGameObjectBuilder ConvertWebViewBuilder( VFJsonDictionary jsonDic ) {
            throw new VFUnsupportedException( VFExternalGameObjectType.web_view.ToString() );
        }

        // GameObjectBuilderの共通プロパティ設定.
        static void SetCommonProperty( AbstractVFGameObjectBuilder builder, VFJsonDictionary jsonDic ) {

            // Depth is read with the dictionary's typed getter directly, so unlike most operands
            // here it is not resolved as a variable reference.
            builder.Name = jsonDic.GetString( VFExternalGameObjectKey.name, string.Empty );
            builder.Depth = jsonDic.GetInt( VFExternalGameObjectKey.depth );

            // Optional arrays are applied only when present, otherwise the builder keeps its own
            // values. position and local_position use the first two elements as x and y; scale and
            // rotation use up to three.
            var position = jsonDic.GetJsonArray( VFExternalGameObjectKey.position );
            if( position != null ) {
                builder.Position = ConvertVFPosition( position );
            }

            var localPosition = jsonDic.GetJsonArray( VFExternalGameObjectKey.local_position );
            if( localPosition != null ) {
                builder.LocalPosition = ConvertVFPosition( localPosition );
            }

            var localScale = jsonDic.GetJsonArray( VFExternalGameObjectKey.local_scale );
            if( localScale != null ) {
                builder.LocalScale = ConvertVector3( localScale );
            }

            var localRotation = jsonDic.GetJsonArray( VFExternalGameObjectKey.local_rotation );
            if( localRotation != null ) {
                builder.LocalEulerAngles = ConvertVector3( localRotation );
            }

            var animation = jsonDic.GetJsonDic( VFExternalGameObjectKey.animation );

            if( animation != null ) {
                builder.Animation = ConvertAnimation( animation );
            }

            // This is the recursion point. Each child is converted through
            // ConvertGameObjectBuilder, which calls back into SetCommonProperty, so a whole nested
            // tree is validated and built before any GameObject exists.
            var children = jsonDic.GetJsonArray( VFExternalGameObjectKey.children );
            if( children != null ) {
                builder.Children.AddRange( ConvertGameObjectList( children ) );
            }

            // Each hook's process list is converted once here, and the resulting Action is
            // captured by the closure. The null check covers lists that produced no Action.
            var update = jsonDic.GetJsonArray( VFExternalGameObjectKey.update );
            if( update != null ) {
                var deleg = ConvertDelegate( update );
                var updateAction = deleg.Process;
                builder.Update += () => {
                    if( updateAction != null ) {
                        updateAction();
                    }
                };
            }

            var afterDestroy = jsonDic.GetJsonArray( VFExternalGameObjectKey.after_destroy );
            if( afterDestroy != null ) {
                var deleg = ConvertDelegate( afterDestroy );
                var afterDestroyAction = deleg.Process;
                builder.AfterDestroy += () => {
                    if( afterDestroyAction != null ) {
                        afterDestroyAction();
                    }
                };
            }

            // Return-value hooks run their actions first and then resolve deleg.ReturnValue. That
            // text was fixed by control_return at conversion but is resolved on every call, so a
            // target like "$VAR(dead)#bool" reads whatever the actions just wrote.
            var isDestroy = jsonDic.GetJsonArray( VFExternalGameObjectKey.is_destroy );
            if( isDestroy != null ) {
                var deleg = ConvertDelegate( isDestroy );
                var isDestroyAction = deleg.Process;
                builder.IsDestroy += () => {
                    if( isDestroyAction != null ) {
                        isDestroyAction();
                    }
                    return GetBoolValue( deleg.ReturnValue );
                };
            }

            // The return text is parsed as a JSON array literal, and its first two elements are
            // resolved through GetFloatValue, so each element may itself be a literal or a
            // variable reference.
            var updatePosition = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_position );
            if( updatePosition != null ) {
                var deleg = ConvertDelegate( updatePosition );
                var updatePositionAction = deleg.Process;
                builder.UpdatePosition += () => {
                    if( updatePositionAction != null ) {
                        updatePositionAction();
                    }
                    return ConvertVFPosition( deleg.ReturnValue );
                };
            }

            // Rotation and scale read up to three elements the same way. Missing components become
            // 0.
            var updateRotation = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_rotation );
            if( updateRotation != null ) {
                var deleg = ConvertDelegate( updateRotation );
                var updatePositionAction = deleg.Process;
                builder.UpdateRotation += () => {
                    if( updatePositionAction != null ) {
                        updatePositionAction();
                    }
                    return ConvertVector3( deleg.ReturnValue );
                };
            }

            var updateScale = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_scale );
            if( updateScale != null ) {
                var deleg = ConvertDelegate( updateScale );
                var updateScaleAction = deleg.Process;
                builder.UpdateScale += () => {
                    if( updateScaleAction != null ) {
                        updateScaleAction();
                    }
                    return ConvertVector3( deleg.ReturnValue );
                };
            }

            // Checked last, so every other property is already set on builder when this throws.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.create_callback ) ) {
                throw new VFUnsupportedException( "create_callback" );
            }
        }

        // PanelBuilderのプロパティ設定.
        static void SetPanelProperty( VFPanelBuilder builder, VFJsonDictionary jsonDic ) {

            // Each panel key is optional and applied only when present. Values go through
            // GetFloatValue, so "$VAR(w)#float" works as well as a literal.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.width.ToString() ) ) {
                builder.Width = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.width, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.height.ToString() ) ) {
                builder.Height = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.height, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.softness_x.ToString() ) ) {
                builder.SoftnessX = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.softness_x, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.softness_y.ToString() ) ) {
                builder.SoftnessY = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.softness_y, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.offset_x.ToString() ) ) {
                builder.OffsetX = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.offset_x, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.offset_y.ToString() ) ) {
                builder.OffsetY = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.offset_y, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.center_x.ToString() ) ) {
                builder.CenterX = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.center_x, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.center_y.ToString() ) ) {
                builder.CenterY = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.center_y, string.Empty ) );
            }
        }

        // ScrollViewBuilderのプロパティ設定.
        static void SetScrollViewProperty( VFScrollViewBuilder builder, VFJsonDictionary jsonDic ) {

            // Scroll view width and height are read as ints, unlike the float panel sizes.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.width.ToString() ) ) {
                builder.Width = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.width, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.height.ToString() ) ) {
                builder.Height = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.height, string.Empty ) );
            }
            {
                // Softness and offset are assigned whether or not their keys exist, unlike the
                // neighbouring keyed values.
                var x = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.softness_x, string.Empty ) );
                var y = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.softness_y, string.Empty ) );
                builder.Softness = new Vector2( x, y );
            }
            {
                var x = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.offset_x, string.Empty ) );
                var y = GetFloatValue( jsonDic.GetString( VFExternalGameObjectKey.offset_y, string.Empty ) );
                builder.Offset = new Vector2( x, y );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.margin_top.ToString() ) ) {
                builder.MarginTop = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.margin_top, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.margin_bottom.ToString() ) ) {
                builder.MarginBottom = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.margin_bottom, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.margin_left.ToString() ) ) {
                builder.MarginLeft = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.margin_left, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.margin_right.ToString() ) ) {
                builder.MarginRight = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.margin_right, string.Empty ) );
            }
            // movement and drag_effect must match the NGUI enum names exactly, case included. Any
            // other text throws.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.movement ) ) {
                var movement = jsonDic.GetString( VFExternalGameObjectKey.movement, string.Empty );
                switch( movement ) {
                    case "Vertical":
                        builder.Movement = UIScrollView.Movement.Vertical;
                        break;
                    case "Horizontal":
                        builder.Movement = UIScrollView.Movement.Horizontal;
                        break;
                    case "Unrestricted":
                        builder.Movement = UIScrollView.Movement.Unrestricted;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.drag_effect ) ) {
                var effect = jsonDic.GetString( VFExternalGameObjectKey.drag_effect, string.Empty );
                switch( effect ) {
                    case "MomentumAndSpring":
                        builder.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                        break;
                    case "Momentum":
                        builder.DragEffect = UIScrollView.DragEffect.Momentum;
                        break;
                    case "None":
                        builder.DragEffect = UIScrollView.DragEffect.None;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            // Unlike UpdatePosition, the return text is first resolved with GetStringValue, so it
            // may name a variable holding the array text. It is then parsed into a Vector3, with
            // missing components as 0.
            var updateOffset = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_offset );
            if( updateOffset != null ) {
                var deleg = ConvertDelegate( updateOffset );
                var updateOffsetAction = deleg.Process;
                builder.UpdateOffset += () => {
                    if( updateOffsetAction != null ) {
                        updateOffsetAction();
                    }
                    return ConvertVector3( GetStringValue( deleg.ReturnValue ) );
                };
            }
        }

        // ImageBuilderのプロパティ設定.
        static void SetImageProperty( VFGameObjectBuilder builder, VFJsonDictionary jsonDic ) {

            // Texture and sprite are each converted if present. Each must be a resource node of
            // the matching resource_type.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.texture ) ) {
                builder.Texture = ConvertTexture( jsonDic.GetJsonDic( VFExternalGameObjectKey.texture ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.sprite ) ) {
                builder.Sprite = ConvertSprite( jsonDic.GetJsonDic( VFExternalGameObjectKey.sprite ) );
            }
            // ChangeColor is always assigned, with white passed as the fallback argument to
            // HexToColor.
            builder.ChangeColor = jsonDic.GetString( VFExternalGameObjectKey.change_color, string.Empty ).HexToColor( Color.white );

            // Width, height and alpha use the dictionary's typed getters directly, so variable
            // references are not resolved here, unlike the panel, scroll view and label sizes.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.width ) ) {
                builder.Width = jsonDic.GetInt( VFExternalGameObjectKey.width );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.height ) ) {
                builder.Height = jsonDic.GetInt( VFExternalGameObjectKey.height );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.alpha ) ) {
                builder.Alpha = jsonDic.GetFloat( VFExternalGameObjectKey.alpha );
            }

            // has_box_collider and flick_threshold are applied only when their text is non-empty,
            // and are then resolved like any operand.
            var hasBoxCollider = jsonDic.GetString( VFExternalGameObjectKey.has_box_collider, string.Empty );
            if( !string.IsNullOrEmpty( hasBoxCollider ) ) {
                builder.HasBoxCollider = GetBoolValue( hasBoxCollider );
            }

            var flickThreshold = jsonDic.GetString( VFExternalGameObjectKey.flick_threshold, string.Empty );
            if( !string.IsNullOrEmpty( flickThreshold ) ) {
                builder.FlickThreshold = GetFloatValue( flickThreshold );
            }

            //spriteType
            var spriteType = jsonDic.GetString( VFExternalGameObjectKey.sprite_type, string.Empty );
            // The text is compared against NGUI enum names. A missing or unrecognised sprite_type
            // becomes Simple rather than throwing.
            if( spriteType == UIBasicSprite.Type.Tiled.ToString() ) {
                builder.SpriteType = UIBasicSprite.Type.Tiled;
            } else if( spriteType == UIBasicSprite.Type.Sliced.ToString() ) {
                builder.SpriteType = UIBasicSprite.Type.Sliced;
            } else if( spriteType == UIBasicSprite.Type.Filled.ToString() ) {
                builder.SpriteType = UIBasicSprite.Type.Filled;
            } else {
                builder.SpriteType = UIBasicSprite.Type.Simple;
            }

            //flickType
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.flick_type ) ) {
                // flick_type, when present, must be one of the four names. Any other text throws.
                var flickType = jsonDic.GetString( VFExternalGameObjectKey.flick_type, string.Empty );
                switch( flickType ) {
                    case "LeftRight":
                        builder.FlickType = VFFlickType.LeftRight;
                        break;
                    case "TopBottom":
                        builder.FlickType = VFFlickType.TopBottom;
                        break;
                    case "FourWay":
                        builder.FlickType = VFFlickType.FourWay;
                        break;
                    case "EightWay":
                        builder.FlickType = VFFlickType.EightWay;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            var updateTexture = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_texture );
            if( updateTexture != null ) {
                var deleg = ConvertDelegate( updateTexture );
                var updateTextureAction = deleg.Process;
                // The return text is parsed as a JSON object and passed to ConvertTexture. It must
                // describe a resource node with resource_type texture, or the hook throws when
                // called.
                builder.UpdateTexture += () => {
                    if( updateTextureAction != null ) {
                        updateTextureAction();
                    }
                    return ConvertTexture( new VFJsonDictionary( deleg.ReturnValue ) );
                };
            }

            var updateSprite = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_sprite );
            if( updateSprite != null ) {
                var deleg = ConvertDelegate( updateSprite );
                var updateSpriteAction = deleg.Process;
                // Same pattern as UpdateTexture, but the object must be a sprite resource node
                // with its atlas nested inside.
                builder.UpdateSprite += () => {
                    if( updateSpriteAction != null ) {
                        updateSpriteAction();
                    }
                    return ConvertSprite( new VFJsonDictionary( deleg.ReturnValue ) );
                };
            }

            var isVisible = jsonDic.GetJsonArray( VFExternalGameObjectKey.is_visible );
            if( isVisible != null ) {
                var deleg = ConvertDelegate( isVisible );
                var isVisibleAction = deleg.Process;
                // The visibility hook runs its list and resolves the control_return target as a
                // bool on every call.
                builder.IsVisible += () => {
                    if( isVisibleAction != null ) {
                        isVisibleAction();
                    }
                    return GetBoolValue( deleg.ReturnValue );
                };
            }

            var updateAlpha = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_alpha );
            if( updateAlpha != null ) {
                var deleg = ConvertDelegate( updateAlpha );
                var updateAlphaAction = deleg.Process;
                // The alpha hook resolves its return target as a float on every call.
                builder.UpdateAlpha += () => {
                    if( updateAlphaAction != null ) {
                        updateAlphaAction();
                    }
                    return GetFloatValue( deleg.ReturnValue );
                };
            }

            var onFlickProcesses = jsonDic.GetJsonArray( VFExternalGameObjectKey.on_flick );
            if( onFlickProcesses != null ) {
                // Flick and pinch work differently from the other hooks. One dto lives for the
                // builder; on each event its Args is set to the event value as text and the list
                // is converted again, so "$ARG(0)" reads this event's direction. ConvertDelegate
                // returns the same dto, and its Process is replaced, not accumulated.
                var deleg = new VFExternalProcessDto();
                builder.OnFlick += ( direction ) => {
                    deleg.Args = new string[] { direction.ToString() };
                    deleg = ConvertDelegate( onFlickProcesses, deleg );
                    if( deleg.Process != null ) {
                        deleg.Process();
                    }
                };
            }

            var onPinchProcesses = jsonDic.GetJsonArray( VFExternalGameObjectKey.on_pinch );
            if( onPinchProcesses != null ) {
                var deleg = new VFExternalProcessDto();
                // The pinch difference reaches the list as its default string form in Args[0]. The
                // list is converted again per event, as with flick.
                builder.OnPinch += ( diff ) => {
                    deleg.Args = new string[] { diff.ToString() };
                    deleg = ConvertDelegate( onPinchProcesses, deleg );
                    if( deleg.Process != null ) {
                        deleg.Process();
                    }
                };
            }

            // on_drag is rejected after all other image properties are set.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.on_drag ) ) {
                throw new VFUnsupportedException( "on_drag" );
            }
        }

        // ButtonBuilderのプロパティ設定.
        static void SetButtonProperty( VFButtonBuilder builder, VFJsonDictionary jsonDic ) {

            // A missing se key gives a null SE. White is passed as the HexToColor fallback for
            // normal and gray for hover, pressed and disabled.
            builder.SE = ConvertSE( jsonDic.GetJsonDic( VFExternalGameObjectKey.se ) );
            builder.Normal = jsonDic.GetString( VFExternalGameObjectKey.normal, string.Empty ).HexToColor( Color.white );
            builder.Hover = jsonDic.GetString( VFExternalGameObjectKey.hover, string.Empty ).HexToColor( Color.gray );
            builder.Pressed = jsonDic.GetString( VFExternalGameObjectKey.pressed, string.Empty ).HexToColor( Color.gray );
            builder.Disabled = jsonDic.GetString( VFExternalGameObjectKey.disabled, string.Empty ).HexToColor( Color.gray );

            var onClick = jsonDic.GetJsonArray( VFExternalGameObjectKey.on_click );
            if( onClick != null ) {
                // The click list is converted once at build time, and each click runs the same
                // Action.
                var deleg = ConvertDelegate( onClick );
                builder.OnClick += () => {
                    if( deleg.Process != null ) {
                        deleg.Process();
                    }
                };
            }

            var isEnabled = jsonDic.GetJsonArray( VFExternalGameObjectKey.is_enabled );
            if( isEnabled != null ) {
                var deleg = ConvertDelegate( isEnabled );
                // IsEnabled runs its list and then resolves the control_return target as a bool on
                // every call.
                builder.IsEnabled += () => {
                    if( deleg.Process != null ) {
                        deleg.Process();
                    }
                    return GetBoolValue( deleg.ReturnValue );
                };
            }
        }

        // LabelBuilderのプロパティ設定.
        static void SetLabelProperty( VFLabelBuilder builder, VFJsonDictionary jsonDic ) {

            // Width and height are optional and resolved through GetIntValue, so they may be
            // variable references.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.width.ToString() ) ) {
                builder.Width = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.width, string.Empty ) );
            }
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.height.ToString() ) ) {
                builder.Height = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.height, string.Empty ) );
            }

            // Message is always set and resolved through GetStringValue, so its text can come from
            // a variable.
            builder.Message = new VFMessage( GetStringValue( jsonDic.GetString( VFExternalGameObjectKey.message, string.Empty ) ) );

            if( jsonDic.ContainsKey( VFExternalGameObjectKey.font.ToString() ) ) {
                builder.Font = ConvertFont( jsonDic.GetJsonDic( VFExternalGameObjectKey.font ) );
            }

            // These are assigned unconditionally. Each is resolved through GetIntValue or
            // HexToColor, with black and white as the colour fallbacks.
            builder.FontSize = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.font_size, string.Empty ) );
            builder.FontColor = jsonDic.GetString( VFExternalGameObjectKey.font_color, string.Empty ).HexToColor( Color.black );
            builder.EffectColor = jsonDic.GetString( VFExternalGameObjectKey.effect_color, string.Empty ).HexToColor( Color.white );
            builder.MaxLine = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.max_line, string.Empty ) );
            builder.SpacingX = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.spacing_x, string.Empty ) );
            builder.SpacingY = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.spacing_y, string.Empty ) );
            builder.CharactersPerSecond = GetIntValue( jsonDic.GetString( VFExternalGameObjectKey.character_per_second, string.Empty ) );

            if( jsonDic.ContainsKey( VFExternalGameObjectKey.style ) ) {
                var style = jsonDic.GetString( VFExternalGameObjectKey.style, string.Empty );
                // style names must match FontStyle names exactly. Any other text throws.
                switch( style ) {
                    case "Bold":
                        builder.Style = FontStyle.Bold;
                        break;
                    case "Italic":
                        builder.Style = FontStyle.Italic;
                        break;
                    case "BoldAndItalic":
                        builder.Style = FontStyle.BoldAndItalic;
                        break;
                    case "Normal":
                        builder.Style = FontStyle.Normal;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            if( jsonDic.ContainsKey( VFExternalGameObjectKey.effect ) ) {
                var effect = jsonDic.GetString( VFExternalGameObjectKey.effect, string.Empty );
                switch( effect ) {
                    case "Outline":
                        builder.Effect = UILabel.Effect.Outline;
                        break;
                    case "Shadow":
                        builder.Effect = UILabel.Effect.Shadow;
                        break;
                    // The JSON name OutlineCircle is mapped to NGUI's Outline8, the only name here
                    // that differs from its enum member.
                    case "OutlineCircle":
                        builder.Effect = UILabel.Effect.Outline8;
                        break;
                    case "None":
                        builder.Effect = UILabel.Effect.None;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            if( jsonDic.ContainsKey( VFExternalGameObjectKey.overflow ) ) {
                var overflow = jsonDic.GetString( VFExternalGameObjectKey.overflow, string.Empty );
                switch( overflow ) {
                    case "ClampContent":
                        builder.Overflow = UILabel.Overflow.ClampContent;
                        break;
                    case "ResizeFreely":
                        builder.Overflow = UILabel.Overflow.ResizeFreely;
                        break;
                    case "ResizeHeight":
                        builder.Overflow = UILabel.Overflow.ResizeHeight;
                        break;
                    case "ShrinkContent":
                        builder.Overflow = UILabel.Overflow.ShrinkContent;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            // alignment accepts five NGUI names. Any other text throws.
            if( jsonDic.ContainsKey( VFExternalGameObjectKey.alignment ) ) {
                var alignment = jsonDic.GetString( VFExternalGameObjectKey.alignment, string.Empty );
                switch( alignment ) {
                    case "Automatic":
                        builder.Alignment = NGUIText.Alignment.Automatic;
                        break;
                    case "Justified":
                        builder.Alignment = NGUIText.Alignment.Justified;
                        break;
                    case "Left":
                        builder.Alignment = NGUIText.Alignment.Left;
                        break;
                    case "Right":
                        builder.Alignment = NGUIText.Alignment.Right;
                        break;
                    case "Center":
                        builder.Alignment = NGUIText.Alignment.Center;
                        break;
                    default:
                        throw new VFJsonAnalyzeException( jsonDic );
                }
            }

            var onFinished = jsonDic.GetJsonArray( VFExternalGameObjectKey.on_finished );
            if( onFinished != null ) {
                var deleg = ConvertDelegate( onFinished );
                var onFinishedAction = deleg.Process;
                // on_finished is converted once, and the same Action runs each time the builder
                // raises it.
                builder.OnFinished += () => {
                    if( onFinishedAction != null ) {
                        onFinishedAction();
                    }
                };
            }

            var updateText = jsonDic.GetJsonArray( VFExternalGameObjectKey.update_text );
            if( updateText != null ) {
                var deleg = ConvertDelegate( updateText );
                var updateTextAction = deleg.Process;
                // UpdateText resolves its return target as a string on every call and wraps it in
                // a new VFMessage.
                builder.UpdateText += () => {
                    if( updateTextAction != null ) {
                        updateTextAction();
                    }
                    return new VFMessage( GetStringValue( deleg.ReturnValue ) );
                };
            }
        }

        // InputBuilderのプロパティ設定.
        static void SetInputProperty( VFInputBuilder builder, VFJsonDictionary jsonDic ) {
            // Common properties were already applied by ConvertInputBuilder, but any input node
            // still fails here.
            throw new VFUnsupportedException( VFExternalGameObjectType.input.ToString() );
        }

        // PrefabBuilderのプロパティ設定.
        static void SetPrefabProperty( VFPrefabBuilder builder, VFJsonDictionary jsonDic ) {
            // As with input, any prefab node fails once its common properties are set.
            throw new VFUnsupportedException( VFExternalGameObjectType.prefab.ToString() );
        }

        // Atlasを解析.
        static IVFResourceAtlas ConvertAtlas( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            // resource_type must be atlas. The resource converters below share this shape and
            // differ only in the expected resource_type and the result class.
            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.atlas.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFAtlas( fileName, localDir );
            return result;
        }

        // Textureを解析.
        static IVFTexture ConvertTexture( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.texture.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFTexture( fileName, localDir );
            return result;
        }

        // SEを解析.
        static IVFResourceSE ConvertSE( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.se.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFSE( fileName, localDir );
            return result;
        }

        // Fontを解析.
        static IVFResourceFont ConvertFont( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.font.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFFont( fileName, localDir );
            return result;
        }

        // Animationを解析.
        static IVFResourceAnimation ConvertAnimation( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.animation.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFAnimation( fileName, localDir );
            return result;
        }

        // その他のリソースを解析.
        static IVFResource ConvertOtherResource( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.other.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var fileName = jsonDic.GetString( VFExternalResourceKey.file_name, string.Empty );
            var localDir = ConvertLocalDirectory( jsonDic );
            var result = new VFResource( fileName, localDir );
            return result;
        }

        // Spriteを解析.
        static IVFSprite ConvertSprite( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            if( jsonDic.GetString( VFExternalResourceKey.type, string.Empty ) != VFExternalJsonType.resource.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            if( jsonDic.GetString( VFExternalResourceKey.resource_type, string.Empty ) != VFExternalResourceType.sprite.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var spName = jsonDic.GetString( VFExternalResourceKey.name, string.Empty );
            // A sprite nests its atlas as a full resource node. A missing atlas key gives a null
            // atlas.
            var atlas = ConvertAtlas( jsonDic.GetJsonDic( VFExternalResourceKey.atlas ) );

            var result = new VFSprite( atlas, spName );
            return result;
        }

        // Cgiを解析.
        static IVFCgi ConvertCgi( VFJsonDictionary jsonDic ) {

            if( jsonDic == null ) {
                return null;
            }

            // A cgi node must declare the cgi type; a null node was already turned into a null
            // result above.
            if( jsonDic.GetString( VFExternalCgiKey.type, string.Empty ) != VFExternalJsonType.cgi.ToString() ) {
                throw new VFJsonAnalyzeException( jsonDic );
            }

            var cgiName = jsonDic.GetString( VFExternalCgiKey.cgi_name, string.Empty );
            // The server directory path is taken as literal text and not resolved as a variable.
            var serverDir = new VFServerDirectory( jsonDic.GetString( VFExternalCgiKey.server_directory_path, string.Empty ) );

            var paramDic = jsonDic.GetJsonDic( VFExternalCgiKey.param_dic );
            // Parameters are resolved at conversion: each value's text goes through
            // GetObjectValue, so "$VAR(id)" is replaced by the variable's current object. ToList
            // takes a snapshot, so the loop can write back into paramDic while iterating. The
            // resolved values then go with the cgi to every later execution.
            foreach( var t in paramDic.ToList() ) {
                paramDic[t.Key] = GetObjectValue( t.Value.ToString() );
            }

            return new VFExternalCgi( cgiName, serverDir, paramDic );
        }

        // GameObjectBuilder(IVFGameObjectBuilder).
        static IList<IVFGameObjectBuilder> ConvertGameObjectList( VFJsonArray jsonArray ) {

            if( jsonArray == null ) {
                return null;
            }

            var result = new List<IVFGameObjectBuilder>();

            for( int i = 0; i < jsonArray.Count; i++ ) {
                // Entries are converted in order. A null entry becomes a null builder, and a wrong
                // type throws.
                result.Add( ConvertGameObjectBuilder( jsonArray.GetJsonDic( i ) ) );
            }

            return result;
        }

        // DaoのCallbackのJsonをAction(ProcessListの実行)に変換.
        static Action<VFJsonArray> ConvertDaoCallback() {

            // Returns a callback that converts and runs the given process list again each time it
            // is called.
            return ( json ) => {
                var dto = ConvertDelegate( json );
                if( dto.Process != null ) {
                    dto.Process();
                }
            };
        }

        // LocalDirectory(IVFLocalDirectory).
        static IVFLocalDirectory ConvertLocalDirectory( VFJsonDictionary jsonDic ) {

            // root and path are read from the same node that holds file_name.
            var root = jsonDic.GetString( "root", string.Empty );
            var path = jsonDic.GetString( "path", string.Empty );

            // Persistent and Temporary map to download directories. Resources, a missing root, or
            // any other text falls through to the resource root.
            switch( root ) {
                case "Persistent":
                    return ((path != null ) ? new VFDownloadDirectory( VFDownloadDirectory.Persistent, path ) : VFDownloadDirectory.Persistent);
                case "Temporary":
                    return ((path != null ) ? new VFDownloadDirectory( VFDownloadDirectory.Temporary, path ) : VFDownloadDirectory.Temporary);
                case "Resources":
                    break;
            }
            return ((path != null ) ? new VFResourceDirectory( VFResourceDirectory.Root, path ) : VFResourceDirectory.Root);
        }

        // Vector3.
        static Vector3 ConvertVector3( string str ) {
            // Parses the text as a JSON array. Components beyond the array's length become 0f, so
            // a two-element array gives z = 0.
            var array = new VFJsonArray( str );

            if( array == null ) {
                return Vector3.zero;
            }

            var x = array.Count > 0 ? GetFloatValue( array.GetString( 0, string.Empty ) ) : 0f;
            var y = array.Count > 1 ? GetFloatValue( array.GetString( 1, string.Empty ) ) : 0f;
            var z = array.Count > 2 ? GetFloatValue( array.GetString( 2, string.Empty ) ) : 0f;

            return new Vector3( x, y, z );
        }

        // Vector3.
        static Vector3 ConvertVector3( VFJsonArray v ) {

            // Overload for an already parsed array. A null array gives Vector3.zero.
            if( v == null ) {
                return Vector3.zero;
            }

            var x = v.Count > 0 ? GetFloatValue( v.GetString( 0, string.Empty ) ) : 0f;
            var y = v.Count > 1 ? GetFloatValue( v.GetString( 1, string.Empty ) ) : 0f;
            var z = v.Count > 2 ? GetFloatValue( v.GetString( 2, string.Empty ) ) : 0f;

            return new Vector3( x, y, z );
        }

        // VFPosition.
        static VFPosition ConvertVFPosition( string str ) {
            // Only indices 0 and 1 are read, and there is no length check.
            var array = new VFJsonArray( str );
            return new VFPosition( GetFloatValue( array.GetString( 0, string.Empty ) ), GetFloatValue( array.GetString( 1, string.Empty ) ) );
        }

        // VFPosition.
        static VFPosition ConvertVFPosition( VFJsonArray array ) {
            return new VFPosition( GetFloatValue( array.GetString( 0, string.Empty ) ), GetFloatValue( array.GetString( 1, string.Empty ) ) );
        }

        // Object.
        static object GetObjectValue( string str, VFExternalProcessDto dto = null ) {
            // All the Get*Value helpers share this two-step lookup. The key is the text inside the
            // parentheses, or the whole text, and GetVariableDictionary picks the dictionary that
            // holds it. Example: "$VAR(score)#int" looks up key "score" in
            // VFExternalVariableManager.Variables.
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            return dic[key];
        }

        // String.
        static string GetStringValue( string str, VFExternalProcessDto dto = null ) {
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            return dic.GetString( key, string.Empty );
        }

        // Int.
        static int GetIntValue( string str, VFExternalProcessDto dto = null ) {
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            // The '#' suffix does not steer the conversion here. The caller picks the getter, and
            // GetType's suffix only decides which getter the Calc and Judge helpers call.
            return dic.GetInt( key );
        }

        // Float.
        static float GetFloatValue( string str, VFExternalProcessDto dto = null ) {
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            return dic.GetFloat( key );
        }

        // Long.
        static long GetLongValue( string str, VFExternalProcessDto dto = null ) {
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            return dic.GetLong( key );
        }

        // Bool.
        static bool GetBoolValue( string str, VFExternalProcessDto dto = null ) {
            var key = TrimParenthesis( str );
            var dic = GetVariableDictionary( str, dto );
            return dic.GetBool( key );
        }

        // 値を取得する際に使うDictionaryを返す.
        static VFJsonDictionary GetVariableDictionary( string str, VFExternalProcessDto dto = null ) {

            // Prefix checks run in order on the raw text. "$VAR" and "$PREF" return the shared
            // stores, so values written by SetValue are seen by later reads.
            if( str.StartsWith( "$VAR" ) ) {
                // AppVariables.
                return VFExternalVariableManager.Variables;
            } else if( str.StartsWith( "$PREF" ) ) {
                // Preference.
                return VFExternalPreference.Prefs;
            } else if( str.StartsWith( "$ARG" ) ) {
                // "$ARG(n)" indexes the dto's Args with n, itself resolved as a literal int, and
                // wraps that argument in a one-entry dictionary under key "n". Without a dto or
                // Args, the value is 0.
                if( dto != null && dto.Args != null ) {
                    var d = new VFJsonDictionary();
                    // Example: with Args ["Left"], "$ARG(0)" gives key "0" and value "Left". An
                    // index outside Args throws IndexOutOfRangeException.
                    d.Add( TrimParenthesis( str ), dto.Args[GetIntValue( TrimParenthesis( str ) )] );
                    return d;
                } else {
                    var d = new VFJsonDictionary();
                    d.Add( TrimParenthesis( str ), 0 );
                    return d;
                }
            } else if( str.StartsWith( "$DELTA_TIME" ) ) {
                var d = new VFJsonDictionary();
                // Unity's frame time is read when the text is resolved, so each run of a calc gets
                // the current frame's delta.
                d.Add( TrimParenthesis( str ), Time.deltaTime );
                return d;
            }

            string value = null;
            // For literal text, everything before the last '#' is the value, so "12#int" stores
            // "12" and "a#b#string" stores "a#b". The key is TrimParenthesis of the same text,
            // matching the key the caller looks up, so the lookup always finds this entry.
            if( str.Contains( "#" ) ) {
                value = str.Substring( 0, str.LastIndexOf( "#" ) );
            } else {
                value = str;
            }

            var dic = new VFJsonDictionary();
            dic.Add( TrimParenthesis( str ), value );
            return dic;
        }

        // 値をセットする.
        static void SetValue( string target, object value ) {

            var key = TrimParenthesis( target );

            // Only "$VAR" and "$PREF" targets are stored; any other target text is ignored without
            // error. Example: target "$PREF(volume)" writes key "volume" in the preferences store.
            if( target.StartsWith( "$VAR" ) ) {
                VFExternalVariableManager.Variables[key] = value;
            }
            if( target.StartsWith( "$PREF" ) ) {
                VFExternalPreference.Prefs[key] = value;
            }
        }

        // "$VAR()"の()内を取得.
        static string TrimParenthesis( string str ) {

            // IndexOf returns -1 when '(' is missing, so firstIndex becomes 0. The check then
            // returns the text unchanged when ')' is missing or the parentheses are empty.
            // Example: "$VAR(score)" gives firstIndex 5 and lastIndex 10, so the key is "score".
            var firstIndex = str.IndexOf( '(' ) + 1;
            var lastIndex = str.LastIndexOf( ')' );

            if( ( firstIndex < 0 ) || ( firstIndex >= lastIndex ) ) {
                return str;
            }

            // Trim removes surrounding spaces, so "$VAR( score )" also gives "score".
            return str.Substring( firstIndex, lastIndex - firstIndex ).Trim();
        }
    }
}
