/*
 * Callback taking a dgs_condi paired with a qt_condi.
 */
using UnityEngine;

public delegate void query_dgs_condi_qt( dgs_condi p_condi, qt_condi p_qt_condi );
