"""
Worker: SAngler が pythonnet で読み込む Eiger HDF5 (NeXus) の読み取り（clsEigerHdfPythonFunc から呼ぶ）。

マスターファイル (*_master.h5) の /entry/data/data_NNNNNN がデータリスト（データファイルへのリンク）で、
画像の番号は各データリストの中の 0 からの番号。

GetHdfParameters の戻り値（34 項目、C# は番号で読む）:
 0 データリスト名  1 各データリストの画像数  2 frame_time  3 画像数 (nimages * ntrigger)  4 count_time
 5 detector_distance [mm]（整数）  6 omega の開始（整数）  7 omega_increment  8 phi の開始（文字）
 9 phi の終わり（整数）  10 detector_number  11 測定時間 [ms]（画像数 * frame_time）  12 eiger_fw_version
 13 software_version  14 incident_wavelength  15 photon_energy  16 compression (0: なし, 1: lz4, 2: bslz4, -1: 他)
 17 bit_depth_image  18 countrate_correction_count_cutoff  19 x_pixel_size  20 sensor_material
 21 sensor_thickness（文字）  22 x_pixels_in_detector  23 y_pixels_in_detector  24 omega_range_average
 25 description  26 phi の開始  27 phi_increment  28 bit_depth_readout  29 detector の type
 30 beam_center_x  31 beam_center_y  32 detector_distance [m]  33 threshold_energy
文字は UTF-8 のバイト値の配列、配列は .NET の Object[] で返す（C# はそれを object[] として読む）。
"""
import ctypes
import os
import sys
import traceback
from concurrent.futures import ThreadPoolExecutor

import h5py
import numpy as np

import clr  # noqa: F401  pythonnet（System の名前空間を使えるようにする）
from System import Array, Int32, Int64, Object
from System.Runtime.InteropServices import GCHandle, GCHandleType

_DATA = "/entry/data"
_DETECTOR = "/entry/instrument/detector/"
_SPECIFIC = _DETECTOR + "detectorSpecific/"
_GONIO = "/entry/sample/goniometer/"
_COMPRESSION = {"": 0, "none": 0, "lz4": 1, "bslz4": 2}


def _Path(path):
    """SAngler のパス（Windows の区切り "\\" を含むことがある）をこの OS のパスに。"""
    return path.replace("\\", "/") if os.sep == "/" else path


def _Datalists(f):
    """存在するデータリスト（リンク先のあるもの）の名前。"""
    grp = f.get(_DATA)
    if not isinstance(grp, h5py.Group):
        return []
    return sorted(k for k in grp if k.startswith("data_") and k in grp)


def _Value(f, path, default):
    """スカラーの値（配列なら先頭）を default の型で。無ければ default。"""
    obj = f.get(path)
    if not isinstance(obj, h5py.Dataset):
        return default
    val = obj[()]
    if isinstance(val, np.ndarray):
        if val.size == 0:
            return default
        val = val.flat[0]
    if isinstance(val, bytes):
        val = val.decode("utf-8", "replace")
    return type(default)(val)


def _Array(f, path):
    obj = f.get(path)
    return np.ravel(obj[()]) if isinstance(obj, h5py.Dataset) else np.zeros(0)


def _NetList(values, typ=None):
    """Python の並びを .NET の Object[] に（typ を与えると要素をその型で箱に入れる）。"""
    ret = Array.CreateInstance(Object, len(values))
    if typ is None:
        for i, val in enumerate(values):
            ret[i] = val
    else:
        Array.Copy(Array[typ](values), ret, len(values))
    return ret


def _NetText(text):
    return _NetList(list(str(text).encode("utf-8")), Int32)


def _NetImage(image):
    """numpy の 2 次元配列を .NET の long[,]（[y, x]）に写す。"""
    image = np.ascontiguousarray(image, dtype=np.int64)
    ret = Array.CreateInstance(Int64, image.shape[0], image.shape[1])
    handle = GCHandle.Alloc(ret, GCHandleType.Pinned)
    try:
        ctypes.memmove(handle.AddrOfPinnedObject().ToInt64(), image.ctypes.data, image.nbytes)
    finally:
        handle.Free()
    return ret


def IsMasterFile(path):
    """マスターファイルなら 1（データリストと検出器の情報がある）、そうでなければ 0。"""
    path = _Path(path)
    if not h5py.is_hdf5(path):
        return 0
    with h5py.File(path, "r") as f:
        return 1 if _Datalists(f) and _DETECTOR.rstrip("/") in f else 0


def GetHdfParameters(path):
    """マスターファイルの情報（34 項目、並びはこのモジュールの説明のとおり）。"""
    with h5py.File(_Path(path), "r") as f:
        names = _Datalists(f)
        nums = [int(f[_DATA][name].shape[0]) for name in names]
        frames = _Value(f, _SPECIFIC + "nimages", 0) * max(_Value(f, _SPECIFIC + "ntrigger", 1), 1) or sum(nums)
        frame_time = _Value(f, _DETECTOR + "frame_time", 0.0)
        distance = _Value(f, _DETECTOR + "detector_distance", 0.0)
        omega = _Array(f, _GONIO + "omega")
        phi = _Array(f, _GONIO + "phi")
        compression = _Value(f, _SPECIFIC + "compression", "").lower()
        return (
            _NetList(names),
            _NetList(nums, Int32),
            frame_time,
            float(frames),
            _Value(f, _DETECTOR + "count_time", 0.0),
            int(round(distance * 1000)),
            int(omega[0]) if omega.size else 0,
            _Value(f, _GONIO + "omega_increment", 0.0),
            _NetText(phi[0] if phi.size else ""),
            int(phi[-1]) if phi.size else 0,
            _NetText(_Value(f, _DETECTOR + "detector_number", "")),
            int(round(frames * frame_time * 1000)),
            _NetText(_Value(f, _SPECIFIC + "eiger_fw_version", "")),
            _NetText(_Value(f, _SPECIFIC + "software_version", "")),
            _Value(f, "/entry/instrument/beam/incident_wavelength", 0.0),
            _Value(f, _SPECIFIC + "photon_energy", 0.0),
            _COMPRESSION.get(compression, -1),
            _Value(f, _DETECTOR + "bit_depth_image", 0),
            _Value(f, _SPECIFIC + "countrate_correction_count_cutoff", 0),
            _Value(f, _DETECTOR + "x_pixel_size", 0.0),
            _NetText(_Value(f, _DETECTOR + "sensor_material", "")),
            _NetText(_Value(f, _DETECTOR + "sensor_thickness", "")),
            _Value(f, _SPECIFIC + "x_pixels_in_detector", 0),
            _Value(f, _SPECIFIC + "y_pixels_in_detector", 0),
            _Value(f, _GONIO + "omega_range_average", 0.0),
            _NetText(_Value(f, _DETECTOR + "description", "")),
            float(phi[0]) if phi.size else 0.0,
            _Value(f, _GONIO + "phi_increment", 0.0),
            _Value(f, _DETECTOR + "bit_depth_readout", 0),
            _NetText(_Value(f, _DETECTOR + "type", "")),
            _Value(f, _DETECTOR + "beam_center_x", 0.0),
            _Value(f, _DETECTOR + "beam_center_y", 0.0),
            distance,
            _Value(f, _DETECTOR + "threshold_energy", 0.0),
        )


def GetDataNum(path, datalist):
    """データリストの (画像数, 最後の画像番号 image_nr_high, 最初の画像番号 image_nr_low)。"""
    with h5py.File(_Path(path), "r") as f:
        data = f[_DATA][datalist]
        num = int(data.shape[0])
        low = int(data.attrs.get("image_nr_low", 1))
        high = int(data.attrs.get("image_nr_high", low + num - 1))
        return (num, high, low)


def _ReadOrder(files, width, height):
    """
    一つの指示の画像の和。ワーカースレッドで動くので .NET の値には触れない（Mono に知られていない
    スレッドから .NET を呼ぶと、GC がそのスレッドを止めに行って全体が止まる）。
    files は [(ファイル, [(データリスト, [画像番号, ...]), ...]), ...]。
    """
    image = np.zeros((height, width), dtype=np.int64)
    for path, datalists in files:
        with h5py.File(path, "r") as f:
            for name, indexes in datalists:
                data = f[_DATA][name]
                for index in indexes:
                    image += data[index]
    return image


def StartThread(batches, total, width, height, scope, parallelMax, checker):
    """
    指示 (stMainOrder) の組 batches を parallelMax 本のスレッドで読み、指示ごとの画像
    （指示の画像の和）を checker.Recieve で渡す。total 件を渡し終えるか、中止 (checker.CancelOn)
    で止まる。中止・失敗で止まったときは checker.CallbackEnd を立てる。scope は使わない。
    .NET とのやりとり（指示を読む、Recieve）はこの関数を呼んだスレッドだけで行う。
    """
    sent = 0
    try:
        with ThreadPoolExecutor(max_workers=max(int(parallelMax), 1)) as pool:
            for batch in batches:
                if checker.CancelOn or sent >= total:
                    break
                orders = [(order.Id, [(_Path(info.File), [(datalist.Datalist, [int(i) for i in datalist.Indexes])
                                                   for datalist in info.Datalists])
                                      for info in order.Files])
                          for order in batch]
                futures = [(order_id, pool.submit(_ReadOrder, files, width, height)) for order_id, files in orders]
                for order_id, future in futures:
                    checker.Recieve(order_id, width, height, _NetImage(future.result()))
                sent += len(futures)
    except Exception:
        traceback.print_exc(file=sys.stderr)
        checker.CallbackEnd = True
        return
    if checker.CancelOn:
        checker.CallbackEnd = True
